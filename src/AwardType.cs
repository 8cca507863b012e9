/// <summary>Kind of an award.</summary>
public enum AwardType
{
    /// <summary>
    /// Values are explicit, so each kind keeps its number; None (0) is the default.
    /// </summary>
    None = 0,
    Item = 1,
    Money = 2,
    BindCash = 3,
    Cash = 4,
    OnlyCash = 5,
    Exp = 6,
    AchievementPoint = 7,
    Vitality = 8,
    ReturnIntegral = 9,
    Reputation = 10,
}
