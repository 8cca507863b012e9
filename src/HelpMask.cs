/// <summary>Help events raised by the game.</summary>
public class HelpMask
{
    /// <summary>Task events that can start a help hint.</summary>
    public enum HelpEvent
    {
        EventTask = 1,
        EventTaskDone = 2,
    }
}
