/*
 * Fills one task row from a task use ID. The name comes from the task template, while the progress
 * text and completion flag come from the host task manager. An ID of 0 or a missing manager gives
 * empty text and a hidden flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One task of an activity in its detail panel: the task's name and its progress.
/// </summary>
public class DlgActivityInfoCell : DlgGridCell
{
    public UILabel NameLabel;
    public UILabel ProgressLabel;
    public GameObject CompleteFlag;

    public void Init(UEActivity activity, uint useID)
    {
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        UETaskDef.UETask task = taskMan != null && useID > 0 ? taskMan.GetTaskTempByID(useID) : null;
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (NameLabel != null)
        {
            NameLabel.text = task != null && task.taskName != null ? task.taskName : string.Empty;
        }
        if (ProgressLabel != null)
        {
            ProgressLabel.text = hostTask != null && useID > 0 ? hostTask.GetTaskCompleteDes(useID) : string.Empty;
        }
        if (CompleteFlag != null)
        {
            // A complete value of 1 or more counts as done; for example, 0.5 leaves the flag off.
            CompleteFlag.SetActive(hostTask != null && useID > 0 && hostTask.GetTaskCompleteValue(useID) >= 1f);
        }
    }
}
