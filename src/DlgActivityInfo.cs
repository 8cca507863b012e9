/*
 * Fills an activity's detail panel from the activity given to SetActivity. It sets the name and
 * description labels, builds a fixed three-cell task list and a five-cell prize grid through
 * create callbacks, reads the main task's progress from the host task manager, and sets up sign-up
 * buttons for the activity's team dungeon. The callbacks read mActivity, so it must be set before
 * the views build. RefreshActivity redraws everything and can be called again when the data
 * changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Detail panel of an activity (UEActivityMan.OpenByActivity): its name, description, main task
/// progress, tasks and prizes, and the team sign-up of its team dungeon.
/// </summary>
public class DlgActivityInfo : DlgPanel
{
    public UILabel NameLabel;
    public UILabel ActivityDes;
    public UILabel ActivityDes1;
    public UILabel StateNum;
    public UIProgressBar StateBar;
    public DlgScrollView TaskScrollView;
    public DlgGridView PrizeGridView;
    public DlgButton RegisterBtn;
    public DlgButton CancelBtn;

    /// <summary>
    /// The task list always shows three cells, whatever the activity holds. Each cell gets the use
    /// ID of slots 1 to 3, and a cell whose ID is 0 shows empty text.
    /// </summary>
    public const int TASK_COUNT = 3;
    /// <summary>
    /// Prize cells take indices 0 to 4 and pass each one straight to GetTaskPrize.
    /// </summary>
    public const int PRIZE_COUNT = 5;

    private UEActivity mActivity;

    public override void OnInit()
    {
        base.OnInit();
        if (RegisterBtn != null)
        {
            RegisterBtn.SetOnClickCallback(OnRegisterClick);
        }
        if (CancelBtn != null)
        {
            CancelBtn.SetOnClickCallback(OnCancelClick);
        }
    }

    public void SetActivity(UEActivity activity)
    {
        // Stored before refreshing because the cell callbacks read the field, not the argument.
        mActivity = activity;
        RefreshActivity();
    }

    public void RefreshActivity()
    {
        if (mActivity == null)
            return;
        if (NameLabel != null)
        {
            NameLabel.text = mActivity.GetActivityName();
        }
        if (ActivityDes != null)
        {
            ActivityDes.text = mActivity.GetMainTaskDes();
        }
        if (ActivityDes1 != null)
        {
            ActivityDes1.text = mActivity.GetMainTaskDes1();
        }
        if (TaskScrollView != null)
        {
            TaskScrollView.Init(TASK_COUNT, OnCreateTaskCell, null);
            TaskScrollView.UpdateView();
        }
        if (PrizeGridView != null)
        {
            PrizeGridView.Init(PRIZE_COUNT, OnCreatePrizeItem, null);
            PrizeGridView.UpdateView();
        }
        UEHostTask taskMan = UEGlobal.GetHostTaskMan();
        // Slot 0 holds the main task. An ID of 0 means none, and the progress bar and number then
        // keep their old values.
        uint mainTask = mActivity.GetNowUseID(0);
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
        // The sign-up buttons are checked last and on every refresh, since they depend on the team
        // dungeon's live registration state.
        CheckTeamRegiser();
    }

    // slot 0 is the main task: task cell i shows slot i + 1
    private void OnCreateTaskCell(DlgGridCell cell, int index)
    {
        DlgActivityInfoCell infoCell = cell as DlgActivityInfoCell;
        if (infoCell != null && mActivity != null)
        {
            infoCell.Init(mActivity, mActivity.GetNowUseID(index + 1));
        }
    }

    private void OnCreatePrizeItem(DlgGridCell cell, int index)
    {
        DlgInventoryItem icon = cell.GetComponent<DlgInventoryItem>();
        if (icon != null && mActivity != null)
        {
            icon.SetItem(mActivity.GetTaskPrize(index));
        }
    }

    /// <summary>Sign-up shows while the team dungeon is not signed up for, cancel otherwise.</summary>
    public void CheckTeamRegiser()
    {
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        // An activity with no team dungeon (ID 0) hides both buttons instead of offering a
        // sign-up.
        if (mActivity == null || man == null || mActivity.GetTeamDungeonID() == 0)
        {
            if (RegisterBtn != null) RegisterBtn.Show(false);
            if (CancelBtn != null) CancelBtn.Show(false);
            return;
        }
        bool registered = man.GetRegisterState(mActivity.GetTeamDungeonID()) != UETeamPlatformBaseMan.TeamPlatform_STATE.UnRegister;
        if (RegisterBtn != null) RegisterBtn.Show(!registered);
        if (CancelBtn != null) CancelBtn.Show(registered);
    }

    private void OnRegisterClick()
    {
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        if (mActivity != null && man != null)
        {
            // Only sends the request. The buttons stay as they are until CheckTeamRegiser runs
            // again.
            man.DoRegister(mActivity.GetTeamDungeonID());
        }
    }

    private void OnCancelClick()
    {
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        if (mActivity != null && man != null)
        {
            man.DoRegisterCancel(mActivity.GetTeamDungeonID());
        }
    }
}
