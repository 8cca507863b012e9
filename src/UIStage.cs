/// <summary>
/// The part of the game a dialog belongs to (UIConfig files each dialog under one).
/// </summary>
public class UIStage
{
    public enum UIStageType
    {
        Login = 0,
        Common = 1,
        Game = 2,
    }
}
