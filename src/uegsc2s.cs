/// <summary>
/// Client-to-server command codes by the names the bounty task dialog uses.
/// </summary>
public static class uegsc2s
{
    /// <summary>
    /// Notify types of UEGSC2STaskNotify for bounty tasks; they share the id space of
    /// UETaskDef.ECliNotif / SCTaskOperation (0..2). The code shows no numbers: plainly picked after them.
    /// </summary>
    public enum UEGSC2STaskNotify
    {
        BountyTask = 3,
        BountyTaskRefresh = 4,
    }
}
