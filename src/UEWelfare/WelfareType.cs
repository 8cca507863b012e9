namespace UEWelfare
{
    /// <summary>Kinds of welfare, by the type of its table row.</summary>
    public enum WelfareType
    {
        INVALID = 0,
        WELFARE_ACTIVITY = 1,
        WELFARE_WONDERFUL = 2,
        WELFARE_BUYBACK = 3,
        WELFARE_DAYTASK = 4,
        WELFARE_LUCKYWHEEL = 5,
        WELFARE_MULTI_WELFARE = 6,
        WELFARE_RETURNHONOR = 7,
        WELFARE_GIFT_CARD = 8,
    }
}
