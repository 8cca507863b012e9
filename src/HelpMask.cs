/// <summary>Help events raised by the game.</summary>
public class HelpMask
{
    /// <summary>Task events that can start a help hint.</summary>
    public enum HelpEvent
    {
        EventTask = HelpEventType.ACCEPT_TASK,
        EventTaskDone = HelpEventType.FINISH_TASK,
    }
}
