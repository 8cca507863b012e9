namespace UEngineTask
{
    /// <summary>
    /// Cool-down ids of the task system (UEHostCoolTime.GetCoolTime).
    /// </summary>
    public static class CoolTime
    {
        /// <summary>
        /// The shared cool-down of task dice: the first fixed id after UENetDef.COOL_TIME's.
        /// </summary>
        public static int CT_TASKDICE
        {
            get { return UENetDef.COOL_TIME.CT_USE_ITEM + 1; }
        }
    }
}
