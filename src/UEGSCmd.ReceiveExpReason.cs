public partial class UEGSCmd
{
    /// <summary>
    /// Why the host gained experience (UEGSS2CReceiveExp.reason). KILL_MONSTER, TASK_EXP and
    /// GET_AWARD are the numbers DlgCommonExp's ExpReasonType switches on.
    /// </summary>
    public enum ReceiveExpReason
    {
        KILL_MONSTER = 2,
        TASK_EXP = 4,
        GET_AWARD = 5,
        COMPENSATE = 6,
    }
}
