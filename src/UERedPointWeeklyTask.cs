using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Yellow marker for a weekly task (daily-task table entries of the weekly type, as DlgWeeklyTask lists them) whose reward can be
/// claimed now: on the main menu's task button and the weekly tab of the task window.
/// </summary>
public class UERedPointWeeklyTask : UERedPointBase
{
    public override bool CanShow()
    {
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (UEGlobal.GetHostPlayer() == null || hostTask == null || UEGlobal.GetTaskMan() == null)
        {
            return false;
        }
        List<UIDataRedPointLevel> redData = UIDataUtil.GetLstRedPointLevel();
        if (redData != null && redData.Count > 0 && UEGlobal.IsLimited(redData[0].task_limit))
        {
            return false;
        }
        List<UIDataDailyTask> tasks = UIDataUtil.GetLstDailyTask();
        if (tasks == null)
        {
            return false;
        }
        for (int i = 0; i < tasks.Count; i++)
        {
            if (tasks[i].task_type == (int)UETaskUIMan.TASK_DATELY_TYPE.Weekly && hostTask.CanGetTaskAward((uint)tasks[i].taskID))
            {
                return true;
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
            AddBtn(task._gridViewTab.GetCell((int)DlgTaskMain.TaskTab.Weekly));
        }
    }

    public override DlgButton.RedPointType GetRedPointType()
    {
        return DlgButton.RedPointType.Yellow;
    }
}
