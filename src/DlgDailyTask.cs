/// <summary>
/// The daily task dialog.
/// </summary>
public class DlgDailyTask : DlgDatelyTaskBase
{
    public override void OnShow()
    {
        base.OnShow();
        RefreshData(UETaskUIMan.TASK_DATELY_TYPE.Daily);
    }
}
