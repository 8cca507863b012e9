/*
 * Shows a yellow point when a daily task can hand out its award. CanShow requires a host player
 * and honors the task level gate from the first red-point config row. It also needs both task
 * managers before it scans the daily task list. SetRedPointBtns marks the daily task menu button
 * and tab cell 1 of the task dialog.
 */
using System.Collections.Generic;

public class UERedPointDailyTask : UERedPointBase
{
	public UERedPointDailyTask() : base() { }

    public override bool CanShow()
    {
        if (UEGlobal.GetHostPlayer() != null)
        {
            List<UIDataRedPointLevel> red_data = UIDataUtil.GetLstRedPointLevel();
            int level = UEGlobal.GetHostPlayerLevel();

            // A gated player sees no point even when awards are waiting.
            if (red_data != null && red_data.Count > 0 && 
                UEGlobal.IsLimited(red_data[0].task_limit))
            {
                return false;
            }

            UEHostTask host_task = UEGlobal.GetHostTaskMan();
            UETaskMan task_man = UEGlobal.GetTaskMan();
            if (host_task == null ||
                task_man == null)
            {
                return false;
            }

            UETaskDef.ActiveTask act_task = host_task.GetActiveMainTask();

            List<UIDataDailyTask> lst_task = UIDataUtil.GetLstDailyTask();
            // Only entries with task_type 0 count. The first such task whose award can be
            // collected ends the scan with true.
            for (int i = 0; i < lst_task.Count; ++i)
            {
                int task_id = lst_task[i].taskID;
                if (host_task.CanGetTaskAward((uint)task_id) && lst_task[i].task_type==0) 
                {
                    return true;
                }
            }
        }

        return false;
    }

    protected override void SetRedPointBtns()
    {
        DlgMainMenu menu = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
        if (menu != null)
        {
            AddBtn(menu._dailyTaskButton);
        }

        DlgTaskMain task = UEGlobal.GetUIMan().GetDialog<DlgTaskMain>();
        if (task != null)
        {
            AddBtn(task._gridViewTab.GetCell(1));
        }
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Yellow;
    }
}
