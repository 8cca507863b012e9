/// <summary>
/// Client-to-server command codes by the names the bounty task dialog uses.
/// </summary>
public static class uegsc2s
{
    /// <summary>
    /// Notify types of UEGSC2STaskNotify for bounty tasks, in the id space of UETaskDef.ECliNotif /
    /// SCTaskOperation: the bounty's award is claimed as every task award is; the refresh is a
    /// value of its own.
    /// </summary>
    public enum UEGSC2STaskNotify
    {
        BountyTask = (int)UETaskDef.SCTaskOperation.enumTOGetAward,
        BountyTaskRefresh = 4,
    }
}
