namespace UEngineTask
{
    /// <summary>
    /// Cool-down ids of the task system (UEHostCoolTime.GetCoolTime).
    /// </summary>
    public static class CoolTime
    {
        /// <summary>The cool-down shared by task dice.</summary>
        public static int CT_TASKDICE
        {
            get { return UENetDef.COOL_TIME.CT_USE_ITEM + 1; }
        }
    }
}
