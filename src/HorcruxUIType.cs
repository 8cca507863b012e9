/// <summary>
/// Which horcrux pages a horcrux dialog shows; the values follow DlgHorcruxMain.FirstLevelTab.
/// </summary>
public enum HorcruxUIType
{
    Horcrux = 0,
    GodHorcrux = 1,
    All,
}
