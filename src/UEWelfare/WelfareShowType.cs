namespace UEWelfare
{
    /// <summary>Page a welfare is shown on.</summary>
    public enum WelfareShowType
    {
        INVALID = 0,
        WELFARE = 1,
        WELFARE_NORMAL = 2,
        WELFARE_WONDERFUL = 3,
        WELFARE_RECHARGE = 4,
        WELFARE_UNDEFINIED = 5,
    }
}
