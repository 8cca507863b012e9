/// <summary>
/// Whether a dialog panel is open on screen.
/// </summary>
public enum UIShowState
{
    Hide = 0,
    Show = 1,
}
