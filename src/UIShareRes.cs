/// <summary>
/// Sprite names shared by several dialogs.
/// </summary>
public static class UIShareRes
{
    public const string icon_league_contri = "icon_league_contri";
}
