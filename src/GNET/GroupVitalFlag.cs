namespace GNET
{
    /// <summary>
    /// Flag of the team vitality notice: 0 paid, GVF_fix free of charge.
    /// </summary>
    public enum GroupVitalFlag
    {
        GVF_fix = 1
    }
}
