/*
 * Shows the time-limited activity each time the panel opens. It looks up the activity whose ID
 * UEActivity.GetLimitTimeActivityID returns, writes that activity's name and main task
 * description, and sets the progress bar and text from the host task manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The time-limited activity (the client settings' LimitTimeActivityID): its name, description
/// and main task progress.
/// </summary>
public class DlgActivityTimeLimit : DlgPanel
{
    public UILabel NameLabel;
    public UILabel ActivityDes;
    public UILabel StateNum;
    public UIProgressBar StateBar;

    public override void OnShow()
    {
        base.OnShow();
        RefreshActivity();
    }

    public void RefreshActivity()
    {
        UEActivityMan man = UEGlobal.GetActivityMan();
        UEActivity activity = man != null ? man.GetActivity(UEActivity.GetLimitTimeActivityID()) : null;
        // If no activity is found, every label stays as it was.
        if (activity == null)
            return;
        if (NameLabel != null)
        {
            NameLabel.text = activity.GetActivityName();
        }
        if (ActivityDes != null)
        {
            ActivityDes.text = activity.GetMainTaskDes();
        }
        UEHostTask taskMan = UEGlobal.GetHostTaskMan();
        // Slot 0 is the main task. An ID of 0 means none, and the progress widgets are then left
        // untouched.
        uint mainTask = activity.GetNowUseID(0);
        if (taskMan != null && mainTask > 0)
        {
            if (StateBar != null)
            {
                StateBar.value = taskMan.GetTaskCompleteValue(mainTask);
            }
            if (StateNum != null)
            {
                StateNum.text = taskMan.GetTaskCompleteDes(mainTask);
            }
        }
    }
}
