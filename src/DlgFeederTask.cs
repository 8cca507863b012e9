/*
 * Builds a scrollable list of the host player's active main task and branch tasks, and routes
 * clicks on its rows to task help, reward claiming or a strength-point dialog. RefreshData runs on
 * init and on each show. It rebuilds _innerData from the host task manager and the task templates:
 * the main task first, then claimable branch tasks, then the remaining branch tasks, each group in
 * the manager's order. The scroll view asks OnCreateScrollCell for each row by index into
 * _innerData, so that list and the view's cell count are rebuilt together. A 500 ms counter driven
 * by Tick reapplies the shared 'new' red-point flags from the host task manager to the rows, and
 * selecting a row clears its flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UEngine;

public class DlgFeederTask : DlgPanel
{
    /// <summary>
    /// Timer measured in milliseconds, because Tick adds the frame time times 1000; each time it
    /// fires, CheckRedPoint runs and the counter restarts.
    /// </summary>
    private UECounter mCounterForRedPoint;

    public enum DailyTaskHelpType
    {
        OPEN_UI,
        NAV,
        NONE,
    }

    /// <summary>
    /// Scroll view with one row per entry of _innerData; RefreshData re-initializes it with that
    /// count after rebuilding the list.
    /// </summary>
    public DlgScrollView _feederTaskScollView;

    /// <summary>
    /// Data for one task row: score progress, name and description, up to three reward slots, and a
    /// state. State 0 means the task is in progress and 1 means its reward can be claimed; this
    /// decides the row's bucket, look and click behaviour.
    /// </summary>
    public class FeederTaskParam
    {
        public uint taskID;
        public uint maxScore;
        public uint curScore;

        public string name;
        public string des;

        /// <summary>
        /// Reward slots are filled in order by SetAwardValue; a slot counts as free while its type
        /// is AwardType.None.
        /// </summary>
        public AwardType awardType1;
        public long awardCount1;
        public long awardID1;
        public AwardType awardType2;
        public long awardCount2;
        public long awardID2;
        public AwardType awardType3;
        public long awardCount3;
        public long awardID3;

        public int state;

        public uint timeStampReceiveTask;

        /// <summary>
        /// Stores a reward in the first slot whose type is still None, trying slots 1, 2 and then
        /// 3. When all three are taken the reward is dropped without notice. So if gold, exp and
        /// vitality are all positive, the diamond and item rewards offered later by RefreshData get
        /// no slot. itemID stays -1 for rewards that are not items.
        /// </summary>
        public void SetAwardValue(AwardType type, long count, long itemID = -1)
        {
            if(awardType1 == AwardType.None)
            {
                awardType1 = type;
                awardCount1 = count;
                awardID1 = itemID;
            }
            else if (awardType2 == AwardType.None)
            {
                awardType2 = type;
                awardCount2 = count;
                awardID2 = itemID;
            }
            else if (awardType3 == AwardType.None)
            {
                awardType3 = type;
                awardCount3 = count;
                awardID3 = itemID;
            }
        }

        /// <summary>
        /// True only when the host task manager exists, has an active main task and that task's ID
        /// equals taskID. It is evaluated on every call, so it follows the current main task rather
        /// than the one at refresh time.
        /// </summary>
        public bool IsMainTask()
        {
            UEHostTask taskMan = UEGlobal.GetHostTaskMan();
            if (taskMan == null)
            {
                return false;
            }
            UETaskDef.ActiveTask mainTask = taskMan.GetActiveMainTask();
            if (mainTask == null)
            {
                return false;
            }
            return (taskID == mainTask.taskTID);
        }
    }
    /// <summary>
    /// Rows in display order; row index i in the scroll view maps to _innerData[i].
    /// </summary>
    public List<FeederTaskParam> _innerData = new List<FeederTaskParam>();

    /// <summary>
    /// Buckets used only while RefreshData runs, so claimable branch tasks can be placed ahead of
    /// in-progress ones.
    /// </summary>
    private List<FeederTaskParam> canGetAwardList = new List<FeederTaskParam>();
    private List<FeederTaskParam> normalList = new List<FeederTaskParam>();

    public DlgFeederTask()
    {
        // The counter starts unpaused with a 500 ms period, so red-point checks begin as soon as
        // Tick runs.
        mCounterForRedPoint = new UECounter();
        mCounterForRedPoint.period = 500;
        mCounterForRedPoint.pause = false;
    }

	public override void OnInit ()
    {
		base.OnInit ();
        RefreshData();
    }
	
	public override void OnShow ()
    {
		base.OnShow ();
        RefreshData();
	}

    /// <summary>
    /// Rebuilds all rows and re-initializes the scroll view. If either task manager is missing it
    /// returns early and leaves the old rows and view as they are. For each task with a template,
    /// maxScore is the template's target total and curScore is the active task's score. When the
    /// reward can be claimed, state becomes 1 and curScore is forced to maxScore, so a claimable
    /// task with target 10 and score 7 shows 10/10.
    /// </summary>
    public void RefreshData()
    {
        UEHostTask hostTaskMan = UEGlobal.GetHostTaskMan();
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (hostTaskMan == null || taskMan == null)
        {
            return;
        }

        BelraVex.UELogMan.LogMsg("dlgfeedertask refreshdata 1", BelraVex.LoggerFile.LF_DEFAULT);

        UETaskDef.ActiveTask mainTask = hostTaskMan.GetActiveMainTask();
        BelraVex.UELogMan.LogMsg("dlgfeedertask refreshdata 2", BelraVex.LoggerFile.LF_DEFAULT);
        List<UETaskDef.ActiveTask> branchTaskLst = hostTaskMan.GetActiveBranchTask();
        BelraVex.UELogMan.LogMsg("dlgfeedertask refreshdata 3", BelraVex.LoggerFile.LF_DEFAULT);

        // All three lists are cleared before filling, so repeated refreshes from OnInit and OnShow
        // don't duplicate rows.
        _innerData.Clear();
        canGetAwardList.Clear();
        normalList.Clear();
        // The main task goes straight into _innerData before the buckets are appended, so it is
        // always the first row whatever its state. A taskTID of 0 or a missing template means no
        // main-task row.
        if (mainTask != null && mainTask.taskTID > 0)
        {
            UETaskDef.UETask taskTemp = taskMan.GetTaskTempByID(mainTask.taskTID);
            if (taskTemp != null)
            {
                FeederTaskParam param = new FeederTaskParam();
                // 主线
                param.taskID = mainTask.taskTID;
                param.maxScore = taskTemp.targetTotalScore;
                param.name = taskMan.GetTaskNameStringByID(taskTemp.taskName, taskTemp.taskId);
                param.des = taskMan.GetTaskDesc(taskTemp.taskId);
                param.state = 0;
                param.curScore = mainTask.GetCurrentScore();
                if (hostTaskMan.CanGetTaskAward(mainTask.taskTID))
                {
                    param.state = 1;
                    param.curScore = param.maxScore;
                }
                UETaskDef.UETask taskTemplate = taskMan.GetTaskTempByID(mainTask.taskTID);
                if (taskTemplate != null)
                {
                    // Rewards are offered to SetAwardValue in a fixed order: gold, exp, vitality,
                    // bind cash from the diamond amount, then the item. Only positive amounts take
                    // a slot, so the first three positive rewards fill the slots.
                    long goldAward = taskTemplate.GetGoldAwardPoint();
                    if (goldAward > 0)
                    {
                        param.SetAwardValue(AwardType.Money, goldAward);
                    }
                    long expAward = taskTemplate.GetExpAwardPoint();
                    if (expAward > 0)
                    {
                        param.SetAwardValue(AwardType.Exp, expAward);
                    }
                    long vitalityAward = taskTemplate.GetVitalityAwardPoint();
                    if (vitalityAward > 0)
                    {
                        param.SetAwardValue(AwardType.Vitality, vitalityAward);
                    }
                    long diamondAward = taskTemplate.GetDiamondAwardPoint();
                    if (diamondAward > 0)
                    {
                        param.SetAwardValue(AwardType.BindCash, diamondAward);
                    }
                    // number starts at 1 and is passed by ref, so GetFirstItemAwardID can
                    // overwrite it with the item count. The host player's profession is passed in,
                    // and an itemID of 0 means no item reward.
                    uint number = 1;
                    uint itemID = taskTemplate.GetFirstItemAwardID((int)(UEGlobal.GetHostPlayer().Profession), ref number);
                    if (itemID > 0)
                    {
                        param.SetAwardValue(AwardType.Item, number, itemID);
                    }
                }
                param.timeStampReceiveTask = mainTask.timeStampReceiveTask;
                _innerData.Add(param);
            }
        }
        BelraVex.UELogMan.LogMsg("dlgfeedertask refreshdata 4", BelraVex.LoggerFile.LF_DEFAULT);
        // Branch tasks get the same fields and rewards as the main task, but go into a bucket by
        // state instead of straight into _innerData. Null entries and tasks without a template are
        // skipped.
        for (int i = 0; i < branchTaskLst.Count; i++)
        {
            if (branchTaskLst[i] == null)
            {
                continue;
            }
            uint taskID = branchTaskLst[i].taskTID;
            UETaskDef.UETask taskTemp = taskMan.GetTaskTempByID(taskID);
            if (taskTemp == null)
            {
                continue;
            }
            FeederTaskParam param = new FeederTaskParam();
            param.taskID = taskID;
            param.maxScore = taskTemp.targetTotalScore;
            param.name = taskMan.GetTaskNameStringByID(taskTemp.taskName, taskTemp.taskId);
            param.des = taskMan.GetTaskDesc(taskTemp.taskId);
            param.state = 0;
            param.curScore = branchTaskLst[i].GetCurrentScore();
            if (hostTaskMan.CanGetTaskAward(taskID))
            {
                param.state = 1;
                param.curScore = param.maxScore;
            }

            long goldAward = taskTemp.GetGoldAwardPoint();
            if (goldAward > 0)
            {
                param.SetAwardValue(AwardType.Money, goldAward);
            }
            long expAward = taskTemp.GetExpAwardPoint();
            if (expAward > 0)
            {
                param.SetAwardValue(AwardType.Exp, expAward);
            }
            long vitalityAward = taskTemp.GetVitalityAwardPoint();
            if (vitalityAward > 0)
            {
                param.SetAwardValue(AwardType.Vitality, vitalityAward);
            }
            long diamondAward = taskTemp.GetDiamondAwardPoint();
            if (diamondAward > 0)
            {
                param.SetAwardValue(AwardType.BindCash, diamondAward);
            }
            uint number = 1;
            uint itemID = taskTemp.GetFirstItemAwardID((int)(UEGlobal.GetHostPlayer().Profession), ref number);
            if (itemID > 0)
            {
                param.SetAwardValue(AwardType.Item, number, itemID);
            }

            param.timeStampReceiveTask = branchTaskLst[i].timeStampReceiveTask;

            switch (param.state)
            {
                case 0:
                    normalList.Add(param);
                    break;
                case 1:
                    // State 1 rows go to canGetAwardList, so claimable tasks are listed before
                    // in-progress ones.
                    canGetAwardList.Add(param);
                    break;
            }
        }
        BelraVex.UELogMan.LogMsg("dlgfeedertask refreshdata 5", BelraVex.LoggerFile.LF_DEFAULT);
        // Final order: main task, then claimable branch tasks, then in-progress branch tasks, each
        // group in the manager's order.
        _innerData.AddRange(canGetAwardList);
        BelraVex.UELogMan.LogMsg("dlgfeedertask refreshdata 6", BelraVex.LoggerFile.LF_DEFAULT);
        _innerData.AddRange(normalList);
        BelraVex.UELogMan.LogMsg("dlgfeedertask refreshdata 7", BelraVex.LoggerFile.LF_DEFAULT);
        // The view is rebound to the new count; it calls OnCreateScrollCell for each row and
        // OnSelectCell when a row is selected.
        _feederTaskScollView.Init(_innerData.Count, OnCreateScrollCell, OnSelectCell);
        BelraVex.UELogMan.LogMsg("dlgfeedertask refreshdata 8", BelraVex.LoggerFile.LF_DEFAULT);
        _feederTaskScollView.UpdateView(-1);
        BelraVex.UELogMan.LogMsg("dlgfeedertask refreshdata 9", BelraVex.LoggerFile.LF_DEFAULT);
    }

    /// <summary>
    /// Fills a row by handing _innerData[index] and ClickCellBtnCallBack to the row's
    /// DlgFeederTaskCell. The index comes from the view initialized with _innerData.Count. A cell
    /// without that component is left as it is.
    /// </summary>
    public void OnCreateScrollCell(DlgGridCell item, int index)
    {
        if (_innerData == null)
        {
            return;
        }
        DlgFeederTaskCell itemTemplate = item.GetComponent<DlgFeederTaskCell>();
        if (itemTemplate != null)
        {
            itemTemplate.Init(index, _innerData[index], ClickCellBtnCallBack);
        }
    }

    /// <summary>
    /// Clears the selected task's 'new' flag in the shared RedPointFeederTaskNew dictionary. The
    /// global feeder-task red point then stays shown only if some flag is still true. A task absent
    /// from the dictionary, or a missing red-point manager, leaves everything unchanged.
    /// </summary>
    public void OnSelectCell(DlgGridCell item, int index)
    {
		UEHostTask taskman = UEGlobal.GetHostTaskMan();
		if (taskman == null) {
			return;
		}
		
		
        if (UEGlobal.GetRedPointMan() != null && taskman.RedPointFeederTaskNew.ContainsKey(_innerData [index].taskID))
        {
            taskman.RedPointFeederTaskNew [_innerData [index].taskID] = false;
            UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.FeederTask, !(IsAllNewFalse()));
        }
    }

    /// <summary>
    /// Handles a row's button. Each valid click first makes the task the traced branch task.
    /// In-progress rows (state 0) run the task's help operation. Claimable rows (state 1) open
    /// DlgStrengthPoint with Free set for task IDs 185 and 186; other task IDs send
    /// UEGSC2STaskNotify with 1 and the task ID. A null param or a task ID of 0 does nothing.
    /// </summary>
    private void ClickCellBtnCallBack(FeederTaskParam param)
    {
        if (param == null || param.taskID == 0)
        {
            return;
        }
        UEHostTask task = UEGlobal.GetHostTaskMan();
        if (task == null)
        {
            return;
        }

        task.SetTraceBranchTask(param.taskID);
        if (param.state == 0)
        {
            UETaskUtil.HandleTaskHelpOperation(param.taskID, true);
        }
        else if (param.state == 1)
        {
            if (param.taskID == 185 || param.taskID == 186)
            {
                DlgStrengthPoint dlg = UEGlobal.GetUIMan().OpenDialog<DlgStrengthPoint>();
                if (dlg != null)
                {
                    dlg.Free = true;
                }
            }
            else
            {
                UEC2SCmd.UEGSC2STaskNotify(1, param.taskID);
            }
        }
    }

    /// <summary>
    /// Orders by timeStampReceiveTask ascending: returns -1 when feeder1 was received earlier and 1
    /// otherwise, including when the stamps are equal.
    /// </summary>
    public int SortByTimeStamp(FeederTaskParam feeder1, FeederTaskParam feeder2)
    {
        if (feeder1.timeStampReceiveTask < feeder2.timeStampReceiveTask)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }

    //通过 taskID 让 dlg 聚焦此任务
    public void FocusOnTask(uint taskID)
    {
        // Selects the first row whose task ID matches; if none matches, nothing is selected.
        if (_innerData == null)
        {
            return;
        }
        for (int i = 0; i < _innerData.Count; i++)
        {
            if (_innerData[i].taskID == taskID)
            {
                _feederTaskScollView.SelectCell(i);
                return;
            }
        }
    }

    /// <summary>
    /// For each task in the shared 'new' flag dictionary that has a row, sets that row's New red
    /// point to the flag's value. Claimable tasks are skipped, so their red point is left as it is.
    /// </summary>
    public void CheckRedPoint()
    {
        UEHostTask taskman = UEGlobal.GetHostTaskMan();
        if (taskman == null)
        {
            return;
        }
        Dictionary<uint, bool> redPointFeederTask = taskman.RedPointFeederTaskNew;
        foreach (KeyValuePair<uint, bool> item in redPointFeederTask)
        {
            // The uint key is cast to int for the lookup, and GetIndexInInnerData compares it back
            // against the uint taskID; -1 means the task has no row.
            int indexInInnerData = GetIndexInInnerData((int)(item.Key));
            if (indexInInnerData >= 0)
            {
                if (!taskman.CanGetTaskAward(item.Key))
                {
                    _feederTaskScollView.GetCell(indexInInnerData).ShowRedPoint(item.Value, DlgButton.RedPointType.New);
                }
            }
        }
    }

    /// <summary>
    /// Adds the frame time in whole milliseconds, so a 0.016 s frame adds 16. Once IncCounter
    /// reports that the 500 ms period has passed, CheckRedPoint runs and Reset(false) restarts the
    /// count.
    /// </summary>
    protected override void Tick()
    {
        base.Tick();

        if (mCounterForRedPoint != null && mCounterForRedPoint.IncCounter((uint)(Time.deltaTime * 1000f)))
        {
            CheckRedPoint();
            mCounterForRedPoint.Reset(false);
        }
    }

    /// <summary>
    /// The scan keeps overwriting the result, so with duplicate task IDs the last matching index is
    /// returned; it returns -1 when none match.
    /// </summary>
    private int GetIndexInInnerData(int taskID)
    {
        int returnIndex = -1;
        for (int i = 0; i < _innerData.Count; i++)
        {
            if (_innerData[i].taskID == taskID)
            {
                returnIndex = i;
            }
        }
        return returnIndex;
    }

    /// <summary>
    /// True only when no flag in RedPointFeederTaskNew is true, which includes an empty dictionary.
    /// It returns false when the host task manager is missing, so the caller keeps the global red
    /// point shown.
    /// </summary>
    private bool IsAllNewFalse()
    {
        UEHostTask taskman = UEGlobal.GetHostTaskMan();
        if (taskman == null)
        {
            return false;
        }
        Dictionary<uint, bool> redPointFeederTask = taskman.RedPointFeederTaskNew;
        foreach (KeyValuePair<uint, bool> item in redPointFeederTask)
        {
            if (item.Value == true)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Drops the row lists after base cleanup; OnCreateScrollCell and FocusOnTask return early when
    /// _innerData is null.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        _innerData = null;
        canGetAwardList = null;
        normalList = null;
    }
}
