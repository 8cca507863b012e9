/// <summary>Elemental branch of a player.</summary>
public enum BRANCH
{
    BRANCH_WATER = 1,
    BRANCH_FIRE = 2,
    BRANCH_WIND = 3,
    BRANCH_LIGHT = 4,
    BRANCH_DARK = 5,
}
