/*
 * Binds one bounty row: Init stores the index, data and two callbacks, then reads the name,
 * description and button states from the task and host task managers. The button lambdas read
 * mData and the callback fields when clicked, so a later Init rebinds them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgBountyTaskCell : DlgGridCell
{

    public UILabel _name;
    public UILabel _des;
    public UISprite _bg;
    public DlgButton _moreInfoBtn;
    public DlgButton _getAwardBtn;

    private DlgBountyTask.InnerParam mData;
    private System.Action<DlgBountyTask.InnerParam> mMoreInfo;
    private System.Action<DlgBountyTask.InnerParam> mGetAward;

    /// <summary>
    /// One bounty: its name and description (a fake bounty: the task it waits for), the trace
    /// button while it runs and the award button once it can be taken.
    /// </summary>
    public void Init(int index, DlgBountyTask.InnerParam data, System.Action<DlgBountyTask.InnerParam> moreInfoCallback, System.Action<DlgBountyTask.InnerParam> getAwardCallback)
    {
        Index = index;
        mData = data;
        mMoreInfo = moreInfoCallback;
        mGetAward = getAwardCallback;
        // With null data the index and callbacks are still stored but labels and buttons keep
        // their previous state.
        if (data == null)
        {
            return;
        }
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        // A fake bounty with a condition task describes that task; e.g. isFake with
        // conditionTaskID 12 shows task 12's description while the name still comes from taskID.
        uint shownID = data.isFake && data.conditionTaskID != 0 ? data.conditionTaskID : data.taskID;
        if (taskMan != null)
        {
            if (_name != null)
            {
                _name.text = taskMan.GetTaskName(data.taskID);
            }
            if (_des != null)
            {
                _des.text = taskMan.GetTaskDesc(shownID);
            }
        }
        if (_bg != null && !string.IsNullOrEmpty(data.bgIcon))
        {
            UEUITools.SetSpriteName(_bg, data.bgIcon);
        }
        // Fake bounties never show either button, since both flags require !isFake.
        bool canGetAward = !data.isFake && hostTask != null && hostTask.CanGetTaskAward(data.taskID);
        bool running = !data.isFake && hostTask != null && hostTask.GetActiveTaskByID(data.taskID) != null;
        if (_getAwardBtn != null)
        {
            _getAwardBtn.Show(canGetAward);
            _getAwardBtn.SetOnClickCallback(() => { if (mGetAward != null) mGetAward(mData); });
        }
        if (_moreInfoBtn != null)
        {
            // The trace button hides once the award can be taken, so the two buttons never show
            // together.
            _moreInfoBtn.Show(running && !canGetAward);
            _moreInfoBtn.SetOnClickCallback(() => { if (mMoreInfo != null) mMoreInfo(mData); });
        }
    }
}
