using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marker for a main or branch task whose reward can be claimed now: on the main menu's task
/// button and the task list tab of the task window.
/// </summary>
public class UERedPointFeederTaskGetAward : UERedPointBase
{
    public override bool CanShow()
    {
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (UEGlobal.GetHostPlayer() == null || hostTask == null)
        {
            return false;
        }
        UETaskDef.ActiveTask main = hostTask.GetActiveMainTask();
        if (main != null && hostTask.CanGetTaskAward(main.taskTID))
        {
            return true;
        }
        List<UETaskDef.ActiveTask> branches = hostTask.GetActiveBranchTask();
        for (int i = 0; i < branches.Count; i++)
        {
            if (branches[i].taskTemp != null && branches[i].taskTemp.canBeShown && hostTask.CanGetTaskAward(branches[i].taskTID))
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
            AddBtn(task._gridViewTab.GetCell((int)DlgTaskMain.TaskTab.Feeder));
        }
    }
}
