/// <summary>
/// Holds the target frames (normal and boss); the shown one is the current target's.
/// </summary>
public class DlgTargetMain : DlgPanel
{
    public DlgTarget GetCurTarget()
    {
        DlgTarget[] targets = UEMonoTools.GetComponentsInChildren<DlgTarget>(gameObject, true, false) ?? new DlgTarget[0];
        for (int i = 0; i < targets.Length; i++)
        {
            if (targets[i] != null && targets[i].IsShow())
            {
                return targets[i];
            }
        }
        return null;
    }
}
