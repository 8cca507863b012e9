namespace UEngineTask
{
    /// <summary>
    /// Cool-down ids of the task system (UEHostCoolTime.GetCoolTime).
    /// </summary>
    public static class CoolTime
    {
        /// <summary>
        /// The shared cool-down of task dice; its id is not written yet.
        /// </summary>
        public static int CT_TASKDICE
        {
            get { throw new System.NotImplementedException(); }
        }
    }
}
