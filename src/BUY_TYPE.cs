/// <summary>Currency a home furniture is bought with.</summary>
public enum BUY_TYPE
{
    GAME_MONEY = 0,
    VIRTUAL_CURRENCY = 1,
    PRESTIGE = 2,
}
