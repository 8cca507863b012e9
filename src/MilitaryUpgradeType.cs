/// <summary>
/// What the next military title step is: a small level up or a big level advance.
/// </summary>
public enum MilitaryUpgradeType
{
    INVALID = 0,
    UPGRADE,
    ADVANCE,
}
