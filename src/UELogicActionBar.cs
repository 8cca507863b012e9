/// <summary>
/// An action's time bar as the action editor shows it (UEEditActionDisplayInfo).
/// </summary>
public class UELogicActionBar
{
    public float GetActionLocalTime()
    {
        throw new System.NotImplementedException();
    }
}
