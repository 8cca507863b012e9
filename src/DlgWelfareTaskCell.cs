/*
 * Builds and refreshes one row of a welfare task list for a single task template, using one of two
 * layouts: a purchase layout when the template has a cash-only deliver condition, and an event
 * layout otherwise. InitTask must run first. It loads the template, builds the award list that
 * both grid and scroll views read through AwardViewCellCreate, wires the buttons and calls
 * RefreshState once. Later changes arrive through TaskRefresh, which only unpauses a counter; Tick
 * runs RefreshState when that counter fires and then pauses it again. Button clicks send task
 * operations to the server and do not change the display themselves.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class DlgWelfareTaskCell : DlgGridCell
{
    /// <summary>
    //活动相关组件
    /// </summary>
    public GameObject EventRoot;
    public UILabel TaskName;
	
	public DlgGridView AwardView;
    public DlgScrollView AwardScrollView;
    public GameObject EventCompleteNode;
    public GameObject EventNotOpenNode;
    public GameObject EventOpenNode;
    public DlgButton GetAwardBtn;
    public DlgButton LinkBtn;
    public UILabel ProLabel;

    /// <summary>
    /// 充值相关组件
    /// </summary>
    public GameObject PurchaseRoot;
    /// <summary>
    /// Purchase-layout widgets, used only when mIsCashType is true; the event widgets above are
    /// used otherwise, and InitTask shows exactly one of the two roots.
    /// </summary>
    public DlgGridView PurchaseAwardView;
    public DlgScrollView PurchaseAwardScrollView;
    public GameObject PurchaseCompleteNode;
    public GameObject PurchaseNotOpenNode;
    public GameObject PurchaseOpenNode;
    public DlgButton BuyBtn;
    public UILabel OriginalLabel;
    public UILabel CurrentLabel;
    public UILabel PurchaseNumLabel;
	
	/// <summary>
	/// Set by InitTask and compared in TaskRefresh, so refresh notifications for other tasks are
	/// ignored.
	/// </summary>
	private uint mTaskID;
    /// <summary>
    /// Stays null when the template lookup fails; RefreshState then returns without touching any
    /// widget.
    /// </summary>
    private UETaskDef.UETask mTaskTemp;
    private bool mIsCashType = false;   //是否是充值任务
   
    /// <summary>
    /// Rebuilt on each InitTask; the position in this list is the cell index passed to
    /// AwardViewCellCreate, so its order is the order shown.
    /// </summary>
    private List<AwardData> AwardLst = new List<AwardData>();

    private int mOriginalCash = 0;    //原价
    private int mCurrentCash = 0;     //现价
    /// <summary>
    /// Copied from the template only for cash tasks; shown as the denominator of PurchaseNumLabel.
    /// </summary>
    private uint mMaxFinishCount = 0; //最大完成次数

    /// <summary>
    /// Task template manager from UEGlobal.GetTaskMan(); RefreshState uses a different host task
    /// manager in a local of the same name.
    /// </summary>
    private UETaskMan taskMan = null;

    //local struct
    private struct AwardData
    {
        /// <summary>
        /// Item awards carry an itemId; every other type leaves itemId at 0.
        /// </summary>
        public AwardType type;
        public long num;
        public uint itemId;
    }

    //tick
    private UECounter mRefreshCounter = null;
    public void InitTask(uint taskID)
    {
        // The counter is recreated before the early returns below, so TaskRefresh and Tick still
        // work after an InitTask that fails to find the template.
        mTaskID = taskID;
        mRefreshCounter = new UECounter();
        // Threshold handed to IncCounter in Tick; the refresh waits until IncCounter reports true
        // for this value.
        mRefreshCounter.counter = 300;
        mRefreshCounter.pause = true;

        taskMan = UEGlobal.GetTaskMan();
        // With no task manager or host player, InitTask returns before any label, view or button
        // is set up, and RefreshState is never called.
        if (taskMan == null || UEGlobal.GetHostPlayer() == null)
            return;

        mTaskTemp = taskMan.GetTaskTempByID(taskID);
        if (mTaskTemp == null)
            return;

        // Only the first cash-only condition is read; its prices and the template's max finish
        // count feed the purchase labels and the "done/max" text.
        mIsCashType = false;
        for (int i = 0; i < mTaskTemp.taskDeliverConds.Count; i++)
        {
            if (mTaskTemp.taskDeliverConds[i].deliverCondType == UETaskDef.ETaskCondition.enumTCOnlyCash)
            {
                mIsCashType = true;
                mOriginalCash = mTaskTemp.taskDeliverConds[i].cashNumParam.originalCash;
                mCurrentCash = mTaskTemp.taskDeliverConds[i].cashNumParam.currentCash;
                mMaxFinishCount = mTaskTemp.maxFinishCount;
                break;
            }
        }

        if (mIsCashType)
        {
            if (OriginalLabel != null)
                OriginalLabel.text = mOriginalCash.ToString();

            if (CurrentLabel != null)
                CurrentLabel.text = mCurrentCash.ToString();
        }

        // Cleared first so that a repeated InitTask on a reused cell does not keep the awards of
        // the previous task.
        AwardLst.Clear();
        // Item awards depend on the host player's profession and level, so they are listed first,
        // followed by bound cash, money, achievement points, experience and vitality.
        List<UETaskDef.TaskItemAward> itemTLst = mTaskTemp.GetItemAwards(UEGlobal.GetHostPlayer().Profession, 0, UEGlobal.GetHostPlayerLevel());
        for (int i = 0; i < itemTLst.Count; ++i)
        {
            AwardData aData = new AwardData();
            aData.type = AwardType.Item;
            aData.num = itemTLst[i].count;
            aData.itemId = itemTLst[i].itemId;
            AwardLst.Add(aData);
        }
        uint diamondT = UETaskDef.UETask.DoGetDiamondAward(mTaskTemp.taskFinishOps);
        // Each non-item award is added only when its amount is above zero; for example, a task
        // granting 0 gold and 50 exp gets an Exp entry but no Money entry.
        if (diamondT > 0)
        {
            AwardData aData = new AwardData();
            aData.type = AwardType.BindCash;
            aData.num = diamondT;
            AwardLst.Add(aData);
        }
        long goldT = UETaskDef.UETask.DoGetGoldAward(mTaskTemp.taskFinishOps);
        if (goldT > 0)
        {
            AwardData aData = new AwardData();
            aData.type = AwardType.Money;
            aData.num = goldT;
            AwardLst.Add(aData);
        }
        uint achiP = UETaskDef.UETask.DoGetAchievementAward(mTaskTemp.taskFinishOps);
        if (achiP > 0)
        {
            AwardData aData = new AwardData();
            aData.type = AwardType.AchievementPoint;
            aData.num = achiP;
            AwardLst.Add(aData);
        }
        long exp = UETaskDef.UETask.DoGetEXPAward(mTaskTemp.taskFinishOps);
        if (exp > 0)
        {
            AwardData aData = new AwardData();
            aData.type = AwardType.Exp;
            aData.num = exp;
            AwardLst.Add(aData);
        }
        uint vitalityP = UETaskDef.UETask.DoGetVitalityAward(mTaskTemp.taskFinishOps);
        if (vitalityP > 0)
        {
            AwardData aData = new AwardData();
            aData.type = AwardType.Vitality;
            aData.num = vitalityP;
            AwardLst.Add(aData);
        }

        // Exactly one root is active: the purchase root for cash tasks and the event root
        // otherwise.
        if (EventRoot != null)
            EventRoot.SetActive(!mIsCashType);

        if (PurchaseRoot != null)
            PurchaseRoot.SetActive(mIsCashType);

        if (mIsCashType)
        {
            if (PurchaseAwardView != null)
            {
                // Grid and scroll views both get the full award count, so AwardViewCellCreate can
                // index AwardLst directly for every cell.
                PurchaseAwardView.Init(AwardLst.Count, this.AwardViewCellCreate);
                PurchaseAwardView.UpdateView(-1);
            }
            if (PurchaseAwardScrollView != null)
            {
                PurchaseAwardScrollView.Init(AwardLst.Count, AwardViewCellCreate);
                PurchaseAwardScrollView.UpdateView(-1);
            }

            if (BuyBtn != null)
                BuyBtn.SetOnClickCallback(this.OnClickBuyBtn);
        }
        else
        {
            if (AwardView != null)
            {
                AwardView.Init(AwardLst.Count, this.AwardViewCellCreate);
                AwardView.UpdateView(-1);
            }
            if (AwardScrollView != null)
            {
                AwardScrollView.Init(AwardLst.Count, AwardViewCellCreate);
                AwardScrollView.UpdateView(-1);
            }
            if (TaskName != null)
                TaskName.text = taskMan.GetTaskName(mTaskID);

            if (GetAwardBtn != null)
                GetAwardBtn.SetOnClickCallback(this.OnClickGetAwardBtn);

            if (LinkBtn != null)
                LinkBtn.SetOnClickCallback(this.OnClickLinkBtn);
        }

        // Sets the initial complete, open or not-open state; later updates go through TaskRefresh
        // and Tick.
        RefreshState();
    }

    /// <summary>
    /// Shows the current state of the task. Cash tasks check the create-days window and then
    /// completion; event tasks map the host task state to one of three nodes and update the
    /// progress label.
    /// </summary>
    private void RefreshState()
    {
        // This local is the host task manager, which answers state, completion and active-task
        // queries; it is not the template manager held in the taskMan field.
        UEHostTask taskMan = UEGlobal.GetHostTaskMan();
        if (taskMan == null || mTaskTemp == null)
            return;

        if (mIsCashType)
        {
            //判断使用时间是否开启
            bool timeFlag = true;
            UEHostTreasure cashData = UEGlobal.GetHostTreasure();
            for (int i = 0; i < mTaskTemp.taskDeliverConds.Count; i++)
            {
                if (mTaskTemp.taskDeliverConds[i].deliverCondType == UETaskDef.ETaskCondition.enumTCCreateDays)
                {
                    // A create-days condition without parameters is skipped and does not close the
                    // window.
                    if (mTaskTemp.taskDeliverConds[i].createTimeParam != null)
                    {
                        DateTime targetDate = new DateTime();
                        // The reference date depends on the condition type: server open, role
                        // creation, server merge or return time. Any other type leaves targetDate
                        // at the default DateTime.
                        if (mTaskTemp.taskDeliverConds[i].createTimeParam.CreateType == UETaskDef.CreateTMType.enumOpenServer)
                            targetDate = UEWelfareUtil.GetServerOpenDateTime();
                        else if(mTaskTemp.taskDeliverConds[i].createTimeParam.CreateType == UETaskDef.CreateTMType.enumCreateChr)
                            targetDate = UEWelfareUtil.GetRoleCreateDateTime();
                        else if (mTaskTemp.taskDeliverConds[i].createTimeParam.CreateType == UETaskDef.CreateTMType.enumMergeServer)
                            targetDate = UEWelfareUtil.GetServerMerageDateTime();
                        else if (mTaskTemp.taskDeliverConds[i].createTimeParam.CreateType == UETaskDef.CreateTMType.enumReturn)
                            targetDate = UEGlobal.GetHostReturnTime();
                        DateTime srvTime = UETimeUtil.GetServDateTime();
                        int days = UETimeUtil.GetIntervalDay(targetDate, srvTime, true);
                        // The window is CreateDay-1 up to but not including EndDay-1. For example,
                        // CreateDay 1 and EndDay 8 allow interval days 0 to 6, and day 7 closes
                        // it.
                        if (days >= mTaskTemp.taskDeliverConds[i].createTimeParam.CreateDay - 1
                            && days < mTaskTemp.taskDeliverConds[i].createTimeParam.EndDay - 1)
                        {
                            continue;
                        }
                        else
                        {
                            // One failing condition is enough to mark the purchase as not open, so
                            // the loop stops there.
                            timeFlag = false;
                            break;
                        }
                    }
                }
            }

            if (!timeFlag)
            {
                if (PurchaseCompleteNode != null)
                    PurchaseCompleteNode.SetActive(false);

                if (PurchaseNotOpenNode != null)
                    PurchaseNotOpenNode.SetActive(true);

                if (PurchaseOpenNode != null)
                    PurchaseOpenNode.SetActive(false);

                if (PurchaseNumLabel != null)
                    PurchaseNumLabel.text = string.Empty;
            }
            else
            {
                // A complete purchase shows only the complete node with an empty count, and an
                // open one shows e.g. "1/3" from completed count over mMaxFinishCount.
                bool isComplete = taskMan.IsTaskComplete(mTaskID, 1);
                if (PurchaseCompleteNode != null)
                    PurchaseCompleteNode.SetActive(isComplete);

                if (PurchaseNotOpenNode != null)
                    PurchaseNotOpenNode.SetActive(false);

                if (PurchaseOpenNode != null)
                    PurchaseOpenNode.SetActive(!isComplete);

                if (isComplete)
                {
                    if (PurchaseNumLabel != null)
                        PurchaseNumLabel.text = string.Empty;
                }
                else
                {
                    if (PurchaseNumLabel != null)
                        PurchaseNumLabel.text = taskMan.GetTaskCompleteCount(mTaskID).ToString() + "/" + mMaxFinishCount.ToString();
                }
            }

        }
        else
        {
            // States not listed in this switch leave the three event nodes as they were.
            UEHostTask.TaskState taskState = taskMan.GetTaskState(mTaskID);
            switch (taskState)
            {
                case UEHostTask.TaskState.NotOnSelf_Unacceptable_NotCompleted:
                    {
                        if (EventCompleteNode != null)
                            EventCompleteNode.SetActive(false);

                        if(EventNotOpenNode != null)
                            EventNotOpenNode.SetActive(true);

                        if (EventOpenNode != null)
                            EventOpenNode.SetActive(false);
                    }
                    break;
                // Acceptable and in-progress states all show the open node; the button choice
                // below depends on whether the prize can be claimed.
                case UEHostTask.TaskState.NotSelf_Acceptable:
                case UEHostTask.TaskState.OnSelf_CanGetPrize:
                case UEHostTask.TaskState.OnSelf_CannotGetPrize_Tracing:
                case UEHostTask.TaskState.OnSelf_CannotGetPrize_NoTracing:
                case UEHostTask.TaskState.OnSelf_CannotGetPrize_CanTracing:
                    {
                        if (EventCompleteNode != null)
                            EventCompleteNode.SetActive(false);

                        if (EventNotOpenNode != null)
                            EventNotOpenNode.SetActive(false);

                        if (EventOpenNode != null)
                            EventOpenNode.SetActive(true);

                        if (taskState == UEHostTask.TaskState.OnSelf_CanGetPrize)
                        {
                            if (GetAwardBtn != null)
                                GetAwardBtn.Show(true);

                            if (LinkBtn != null)
                                LinkBtn.Show(false);
                        }
                        else
                        {
                            if (GetAwardBtn != null)
                                GetAwardBtn.Show(false);

                            // When the prize cannot be claimed yet, the link button appears only
                            // if the task has a help operation to jump to.
                            if (LinkBtn != null)
                                LinkBtn.Show(UETaskUtil.IsTaskHaveHelpOperation(mTaskID));
                        }

                    }
                    break;
                case UEHostTask.TaskState.NotOnSelf_Unacceptable_Completed:
                    {
                        if (EventCompleteNode != null)
                            EventCompleteNode.SetActive(true);

                        if (EventNotOpenNode != null)
                            EventNotOpenNode.SetActive(false);

                        if (EventOpenNode != null)
                            EventOpenNode.SetActive(false);
                    }
                    break;
            }

            if (ProLabel != null)
            {
                // A target score of 0 or 1 shows no progress text, and neither does a completed
                // task.
                if (mTaskTemp.targetTotalScore <= 1)
                {
                    ProLabel.text = string.Empty;
                }
                else
                {
                    if (taskState == UEHostTask.TaskState.NotOnSelf_Unacceptable_Completed)
                    {
                        ProLabel.text = string.Empty;
                    }
                    else
                    {
                        UETaskDef.ActiveTask activeTask = taskMan.GetActiveTaskByID(mTaskID);
                        // A task not yet active shows progress from 0, for example 0 of 5.
                        if (activeTask != null)
                            ProLabel.text = UIUtility.GetProgressText(activeTask.GetCurrentScore(), mTaskTemp.targetTotalScore);
                        else
                            ProLabel.text = UIUtility.GetProgressText(0, mTaskTemp.targetTotalScore);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called by the award views for each cell. Cells that are not DlgAwardCell are left untouched,
    /// and index must be below AwardLst.Count, which the views were given in InitTask.
    /// </summary>
    private void AwardViewCellCreate(DlgGridCell cell, int index)
    {
        DlgAwardCell awardCell = cell as DlgAwardCell;
        if (awardCell != null)
        {
            awardCell.InitAward(AwardLst[index].type, AwardLst[index].num, AwardLst[index].itemId);
        }
    }

    private void OnClickGetAwardBtn()
    {
        // Only sends the claim request; the cell redraws after TaskRefresh is called for this task
        // id.
        UEC2SCmd.UEGSC2STaskNotify((byte )(UETaskDef.SCTaskOperation.enumTOGetAward), mTaskID);
    }

    private void OnClickLinkBtn()
    { 
        UETaskUtil.HandleTaskHelpOperation(mTaskID, false);
    }
    
    /// <summary>
    /// 点击打开购买界面
    /// </summary>
    private void OnClickBuyBtn()
    {
        // With the double-check switch on, the current price is shown in an OK/Cancel box and only
        // OK proceeds; with it off, the purchase starts at once.
        if (UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_CASHPAY_DOUBLECHECK))
        {
            string buyTip = string.Format(UEGlobal.GetString("CONFIRM_BUY_ITEM"), mCurrentCash);
            UEGlobal.PopupMsgBox(
                DlgMsgBox.MB_STYLE.OK_CANCEL,
                buyTip,
                string.Empty,
                (btn, o1, o2, o3) =>
            {
                if (btn == DlgMsgBox.MB_BUTTON.OK)
                {
                    BuyTask();
                }
            },
                null,
                null,
                null,
                false,
                false);
        }
        else
            BuyTask();
    }

    private void BuyTask()
    {
        // The purchase request is sent only when CheckCash accepts mCurrentCash; with no treasure
        // data, nothing is sent.
        UEHostTreasure cashData = UEGlobal.GetHostTreasure();
        if (cashData != null)
        {
            long cashResult = 0;
            if (cashData.CheckCash(mCurrentCash, ref cashResult, false, true))
            {
                UEC2SCmd.UEGSC2STaskNotify((byte)UETaskDef.SCTaskOperation.enumTOPurchaseTask, mTaskID);
            }
        }
    }

    /// <summary>
    /// Does not redraw right away. It unpauses the counter, and repeated calls before Tick fires do
    /// not restart it, so several notifications within one interval produce a single RefreshState.
    /// </summary>
    public void TaskRefresh(uint taskID)
    {
        if (taskID == mTaskID && mRefreshCounter != null)
            mRefreshCounter.pause = false;
    }

    /// <summary>
    /// Counts tick time only while the counter is unpaused and a game object exists; when
    /// IncCounter returns true it refreshes once, resets the counter and pauses it until the next
    /// TaskRefresh.
    /// </summary>
    protected override void Tick()
    {
        base.Tick();
        if (mRefreshCounter != null && !mRefreshCounter.pause && UEGlobal.GetGame() != null)
        {
            if (mRefreshCounter.IncCounter(UEGlobal.GetGame().TickTime))
            {
                RefreshState();
                mRefreshCounter.Reset(false);
                mRefreshCounter.pause = true;
            }
        }
    }
}
