namespace UEWelfare
{
    /// <summary>What a welfare's open time is measured from (open_time_type of its row).</summary>
    public enum OpenTimeType
    {
        Unlimited = 0,
        AbsoluteTime = 1,
        RelativeToServerOpen = 2,
        RelativeToRoleCreate = 3,
        RelativeToServerMerge = 4,
        RelativeToReturnTIme = 5,
    }
}
