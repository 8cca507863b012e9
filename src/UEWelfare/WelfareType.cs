namespace UEWelfare
{
    /// <summary>
    /// Kinds of welfare, by the type of its table row. Activities are type 0 (UEWelfareMan keys
    /// rows of type 0 and its own activities under 0) and the lucky wheel 6 (added under 6);
    /// INVALID is what a welfare without a row reports.
    /// </summary>
    public enum WelfareType
    {
        INVALID = -1,
        WELFARE_ACTIVITY = 0,
        WELFARE_WONDERFUL = 2,
        WELFARE_BUYBACK = 3,
        WELFARE_DAYTASK = 4,
        WELFARE_MULTI_WELFARE = 5,
        WELFARE_LUCKYWHEEL = 6,
        WELFARE_RETURNHONOR = 7,
        WELFARE_GIFT_CARD = 8,
    }
}
