using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The help of a task (its "go"): walk to the task's place or target, open its dialog, or enter
/// its instance, as the task template says.
/// </summary>
public static class UETaskUtil
{
    /// <summary>
    /// Runs the help of task taskId; fromDialog: asked from a dialog (the dialogs close when the host walks).
    /// </summary>
    public static void HandleTaskHelpOperation(uint taskId, bool fromDialog)
    {
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        UETaskDef.UETask task = taskMan != null ? taskMan.GetTaskTempByID(taskId) : null;
        if (task == null)
        {
            return;
        }
        switch (task.helpType)
        {
            case UETaskDef.UETask.HelpType.NAV:
                {
                    UEHostTask hostTask = UEGlobal.GetHostTaskMan();
                    UETaskDef.ActiveTask active = hostTask != null ? hostTask.GetActiveTaskByID(taskId) : null;
                    UETaskDef.UETask.TaskTarget target = active != null ? active.GetCurTarget() : null;
                    bool moved = target != null && target.navPos.isValidMap
                        ? NavTo(taskId, target.navPos, true)
                        : NavTo(taskId, task.navParam, true);
                    if (moved && fromDialog)
                    {
                        DlgPanel.CloseAll();
                    }
                }
                break;
            case UETaskDef.UETask.HelpType.OPEN_UI:
                if (!string.IsNullOrEmpty(task.helpParam))
                {
                    UEGlobal.GetUIMan().OpenDialog(task.helpParam, false);
                }
                break;
            case UETaskDef.UETask.HelpType.TRANS_INSTANCE:
                {
                    long instanceID;
                    if (long.TryParse(task.helpParam, out instanceID))
                    {
                        UEC2SCmd.CmdCreateInstance(instanceID);
                    }
                }
                break;
        }
    }

    // the host walks to nav for task taskID (what it does there: the task instruction)
    static bool NavTo(uint taskID, UETaskDef.UETask.TaskTarget.NavPos nav, bool showNotify)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null || nav == null || !nav.isValidMap)
        {
            return false;
        }
        UEHostInstr instr = new UEHostInstr(UEHostInstr.INSTR_TYPE.INSTR_TASK);
        instr.tidTarget = taskID;
        instr.taskTID = taskID;
        return host.NavToPos(nav.pos.pos, nav.mapID, instr, showNotify);
    }

    /// <summary>
    /// Walks to target target (for the task that has it).
    /// </summary>
    public static void HandleTaskTargetHelpOperation(UETaskDef.UETask.TaskTarget target)
    {
        if (!IsTaskTargetHelpOperation(target))
        {
            return;
        }
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        uint taskID = taskMan != null ? taskMan.GetTaskIDOfTarget(target) : 0;
        NavTo(taskID, target.navPos, true);
    }

    public static bool IsTaskHaveHelpOperation(uint taskId)
    {
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        UETaskDef.UETask task = taskMan != null ? taskMan.GetTaskTempByID(taskId) : null;
        return task != null && task.helpType != UETaskDef.UETask.HelpType.NONE;
    }

    /// <summary>
    /// The target has a place to walk to.
    /// </summary>
    public static bool IsTaskTargetHelpOperation(UETaskDef.UETask.TaskTarget target)
    {
        return target != null && target.navPos != null && target.navPos.isValidMap;
    }
}
