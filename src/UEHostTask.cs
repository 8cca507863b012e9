/*
 * Keeps the client's copy of the host player's task state and turns server task messages into list
 * updates, trace choices and dialog refreshes. OnCmdActiveTaskList rebuilds everything from a full
 * snapshot. OnCmdVARTaskData applies one incremental notification at a time to the same shared
 * stores: the active tasks, the finished bitset, the per-group finish counters and a
 * recent-achievement list of at most ten entries. Trace choices live in the game config's
 * traceTask and traceBranchTask, so every trace setter here writes there and the getters resolve
 * them through GetActiveTaskByID. CheckCanReceiveTaskMannually checks a task's deliver conditions
 * on the client, and GetTaskState and TrackTask build on it, while Tick moves a world-space marker
 * for the main task.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UEHostTask
{
	public int WipeoutWeekTaskTime;
	/// <summary>
	/// Cache keyed by task_id. It stays null until the first GetWeekTaskWipeOutInfo call, which
	/// builds it from the wipeout week config.
	/// </summary>
	private Dictionary<uint, WIPEOUT_WEEK_TASK_CONFIG.TASK_INFO> mWipeOutWeekTaksDic;

    /// <summary>
    /// Capacity of _recentFinishedAchievements. The snapshot handler sorts the list once it reaches
    /// this size, and later inserts drop whatever is pushed past it.
    /// </summary>
    private const int RECENT_ACHIEVEMENT_COUNT = 10;
    /// <summary>
    /// Created lazily by SetActivityOnTrace, which asks it for a trace ID to fall back on.
    /// </summary>
    private UEActivityMan mActivity;
    /// <summary>
    /// Tasks the host currently holds. OnCmdActiveTaskList clears and refills it, and incremental
    /// notifications add or remove single entries. It also holds the pending achievement awards and
    /// the bounty finish records.
    /// </summary>
    private UETaskDef.ActiveTaskList _activeTaskList = new UETaskDef.ActiveTaskList();
    /// <summary>
    /// Finished flags loaded from the server bitset. Templates without recFinishCount count as
    /// complete only when this list reports FS_FINISH_SUCCESS for them.
    /// </summary>
    private UETaskDef.FinishedTaskList _finishedTaskList = new UETaskDef.FinishedTaskList();
    /// <summary>
    /// Finish counters keyed by group order ID rather than task ID, so every lookup goes through
    /// GetGroupOrderIDByTaskID first. Entries are created on demand, and a snapshot updates them
    /// without clearing the map.
    /// </summary>
    private UETaskDef.TaskFinishCounterMap _finishCntMap = new UETaskDef.TaskFinishCounterMap();
    /// <summary>
    /// Holds counter entries returned by _finishCntMap.SearchOrCreate, but only for shown
    /// achievement tasks, and never more than RECENT_ACHIEVEMENT_COUNT of them.
    /// </summary>
    private List<UETaskDef.TaskFinishCounterEntry> _recentFinishedAchievements = new List<UETaskDef.TaskFinishCounterEntry>();
    /// <summary>
    /// Branch task IDs flagged for the feeder-task red point. The NEW notification sets an ID to
    /// true when a shown branch task arrives and the red-point level limit is not hit.
    /// </summary>
    public Dictionary<uint, bool> RedPointFeederTaskNew = new Dictionary<uint, bool>();
	
    /// <summary>
    /// The counter created here throttles Tick. Its period of 500 is compared against the delTime
    /// amounts passed to Tick, so UpdateTaskSign runs once per period rather than every tick.
    /// </summary>
    public UEHostTask()
    {
		this.canRefreshTaskUI = true;
        this.RedPointFeederTaskNew.Clear();
		this.mCounter = new UECounter ();
		this.mCounter.period = 500;
		
    }
    public bool canRefreshTaskUI
    {
        get;
        set;
    }

	/// <summary>
	/// Returns the live list, not a copy. A caller that changes it changes what later achievement
	/// updates work on.
	/// </summary>
	public List<UETaskDef.TaskFinishCounterEntry> GetRecentFinishedAchievement()
	{
		return this._recentFinishedAchievements;
	}
	
	/// <summary>
	/// Scans every Achievement UI data record, splits its included_achievements on commas and
	/// returns true on the first piece that parses to id. For example, "101,abc,102" with id 102
	/// skips the unparsable piece and matches the third. Records with empty lists are skipped, and
	/// a missing data table gives false. Each call is a full linear scan over all records.
	/// </summary>
	public bool IsAchieveIdInXML(uint id)
	{
		Dictionary<int, UIDataBase> map = UEGlobal.GetUIDataMan().GetDataDic(UIDataType.Achievement, 0);
		if (map == null)
		{
			return false;
		}
		foreach(var item in map)
		{
			UIDataAchievement achData = item.Value as UIDataAchievement;
			if (!string.IsNullOrEmpty(achData.included_achievements))
			{
				string[] sz = achData.included_achievements.Split (',');
				if (sz != null)
				{
					for (int i = 0; i < sz.Length; i++)
					{
						int _id = -1;
						if(int.TryParse(sz[i],out _id))
						{
							if(_id == id)
							{
								return true;
							}
						}
					}
				}
			}
		}
		return false;
	}

    // --------------------------------------------------
    // 设置和取消追踪支线任务
    // --------------------------------------------------
    public void SetTraceBranchTask(uint taskID)
    {
        // Only a task the host holds can be branch-traced. Tracing the task that is already traced
        // returns before the feeder dialog refresh. The choice is stored in the game config's
        // traceBranchTask, which GetTraceBranchTask reads back.
        UETaskDef.ActiveTask activeTask = this.GetActiveTaskByID(taskID);
        if (activeTask == null)
        {
            return;
        }

        if (activeTask.taskTID == GetTraceBranchTaskID())
        {
            return;
        }

        UEGlobal.GetGame().Config.GameSet.traceBranchTask = taskID;
        DlgFeederTask dlg = UEGlobal.GetUIMan().GetDialog<DlgFeederTask>();
        if (dlg != null)
        {
            dlg.RefreshData();
        }
    }

    public uint GetTraceBranchTaskID()
    {
        return UEGlobal.GetGame().Config.GameSet.traceBranchTask;
    }

    // --------------------------------------------------
    // 设置和取消追踪侦查任务
    // --------------------------------------------------
    public void SetTraceBountyTask(uint taskID)
    {
        // Unlike the branch setter, this does not need the task to be active. It only needs a
        // template with canBeShown, and fake bounty IDs are refused outright. Because of that
        // filter, traceTask is never set to a fake ID from here, which is why
        // CheckSetTraceBountyTask stops early when fake tasks exist.
        if (UEGlobal.IsFakeBountyTask(taskID))
        {
            return;
        }

        UETaskDef.UETask task = UEGlobal.GetTaskMan().GetTaskTempByID(taskID);
        if (task == null || !task.canBeShown)
        {
            return;
        }

        UEGlobal.GetGame().Config.GameSet.traceTask = taskID;
        DlgBountyTask dlg = UEGlobal.GetUIMan().GetDialog<DlgBountyTask>();
        if (dlg != null)
        {
            dlg.Refresh();
        }
    }

    /// <summary>
    /// Stores 0 to clear the branch trace. The COMPLETE notification calls this when the traced
    /// branch or key task finishes.
    /// </summary>
    public void ResetTraceBranchTask()
    {
        UEGlobal.GetGame().Config.GameSet.traceBranchTask = 0;
    }

    public uint GetTraceTaskID()
    {
        return UEGlobal.GetGame().Config.GameSet.traceTask;
    }

    public void ResetTraceTask()
    {
        UEGlobal.GetGame().Config.GameSet.traceTask = 0;
    }

    /// <summary>
    /// Asks the active list whether a monster template belongs to any held task. Returns false if
    /// the list is missing.
    /// </summary>
    public bool IsTaskMonster(uint monsterTID)
    {
        if (this._activeTaskList != null)
        {
            return this._activeTaskList.IsTaskMonster(monsterTID);
        }
        return false;
    }

    /// <summary>
    /// Does nothing when the template has no time limit, so endTime keeps its old value. With
    /// absTime the deadline is fixed: a task received at 1000 with a limit of 600 ends at 1600.
    /// Otherwise only the unused part of the limit counts from server time: a limit of 600 with 200
    /// used at server time 1000 gives 1400. A negative result is clamped to 0. Both branches read
    /// the template's timeLimit, not the per-task value copied from the server.
    /// </summary>
    private void CalculateEndTime(ref UETaskDef.ActiveTask activeTask)
    {
        if (activeTask == null || activeTask.taskTemp == null)
        {
            return;
        }

        if (activeTask.taskTemp.timeLimit != 0)
        {
            if (activeTask.taskTemp.absTime)
            {
                activeTask.endTime = (int)(activeTask.timeStampReceiveTask + activeTask.taskTemp.timeLimit);
            }
            else
            {
                activeTask.endTime = (int)(activeTask.taskTemp.timeLimit - activeTask.timeUsedOnLastIO) + UEGlobal.GetGame().GetServGMTTime();
                if (activeTask.endTime < 0)
                {
                    activeTask.endTime = 0;
                }
            }
        }
    }

    /// <summary>
    /// Full resync from a server snapshot, and the order matters. Active tasks are rebuilt first,
    /// then the award-pending achievements, completion popups, bounty finish records, finished
    /// bitset and finish counters. Only after that are the main task dialog, the bounty trace and
    /// the UI locks refreshed, because those read the data just loaded. Tasks whose template is
    /// missing are logged and dropped.
    /// </summary>
    public void OnCmdActiveTaskList(UEGSS2CTaskList cmd)
    {
        // Without the task manager no template can be checked, so the whole snapshot is ignored.
        UETaskMan taskMan =UEGlobal.GetTaskMan();
        if (taskMan == null)
        {
            return;
        }

        if (this._activeTaskList == null)
        {
            this._activeTaskList = new UETaskDef.ActiveTaskList();
        }
        // Cleared before refilling so that tasks the server no longer reports disappear.
        this._activeTaskList.Clear();

        for (int i = 0; i < cmd._taskList.Count; i++)
        {
            InfoTask task = cmd._taskList[i];
            if (taskMan.GetTaskTempByID(task.taskTID) == null)
            {
                BelraVex.UELogMan.LogError("task template cann't find the right task data,id = " + task.taskTID);
                continue;
            }
          
            UETaskDef.ActiveTask activeTask = new UETaskDef.ActiveTask(task.taskTID);
            activeTask.taskState = task.taskState;
            activeTask.quality = task.quality;
            activeTask.timeStampReceiveTask = task.timeStampReceiveTask;
            activeTask.timeStampLastIO = task.timeStampLastIO;
            activeTask.timeUsedOnLastIO = task.timeUsedOnLastIO;
            activeTask.timeLimit = task.timeLimit;
            activeTask.finishedSubTargetList = task.finishedSubTargetList;
            // NPCID, sub-targets and slot numbers are taken straight from the snapshot. Later
            // PROTECT_OBJ, SUB_FINISHED and SLOT_SET_NUM notifications update them one by one.
            activeTask.NPCID = task.NPCID;
            activeTask.subTargetIDList = task.subTargetIDList;
            activeTask.summonedUniteList = task.summonedUniteList;
            activeTask.slotNumMap = task.slotNumMap;

            _activeTaskList.AddActiveTask(activeTask);
            CalculateEndTime(ref activeTask);

            // A rename task that has not reached TS_SUCCESS reopens the rename dialog on every
            // snapshot that still contains it.
            if (activeTask.IsRenameTask() && !activeTask.DoesTaskHasState(UETaskDef.ActiveTask.StateFlag.TS_SUCCESS))
            {
                UEGlobal.GetUIMan().OpenDialog<DlgHostRename>(false);
            }
        }

        // 已完成可领奖的成就
        this._activeTaskList.InitAwardTaskData(cmd._achievementList);

		// 已完成领取奖励的成就
		if (taskMan != null && !UEGlobal.GetServerListMan ().IsCrossServer (UEGlobal.GetSession ().curSever.OrigClusterId) && !UEPlayerUtil.IsHostInSpecialMapForbidShowTaskFinish())
		{
			// Each listed achievement gets a completion popup only under these conditions: not
			// cross-server, not in a map that forbids the popup, not on the central server, a
			// shown template, and the ID listed by some achievement record. IsAchieveIdInXML scans
			// every record for each ID, so n achievements cost n full scans.
			for (int i = 0; i < cmd._achievementList.Count; i++)
			{
				UETaskDef.UETask t = taskMan.GetTaskTempByID(cmd._achievementList [i]);
				if (t != null && t.canBeShown && !UEGlobal.IsServerCentral() && IsAchieveIdInXML(cmd._achievementList[i]))
				{
                    DlgTaskComplete dlg = UEGlobal.GetUIMan().OpenDialog<DlgTaskComplete>(false);
                    if (dlg != null)
					{
                        dlg.ShowTaskComplte(t.taskId);
					}
				}
			}
		}

        // Restores each bounty's finish quality and sub-target index, so GetBountyFinishState can
        // answer for these task IDs.
        for (int i = 0; i < cmd._bountyFinishState.Count; i++)
        {
            _activeTaskList.AddBountyFinishData(cmd._bountyFinishState[i].taskID,
                cmd._bountyFinishState[i].quality, cmd._bountyFinishState[i].subTargetIndex);
        }

        // 已完成标志
        this._finishedTaskList.InitData(cmd._finishedTaskList.taskCount, cmd._finishedTaskList.arrBitset);

        // 最近完成的成就
        this._recentFinishedAchievements.Clear();
        // Each server counter updates or creates its group's entry. The recent list, cleared just
        // above, is rebuilt only from groups that map to a shown achievement task. The first ten
        // are appended in server order and sorted by timeStampDeliver when the tenth arrives.
        // Later ones go through HandleNewFinishedAchievement, which inserts by timeStampComplete
        // and drops the tail. With fewer than ten, the list stays in server order and unsorted.
        for (int i = 0; i < cmd._taskFinishCounterInfo.count; i++)
        {
            UETaskDef.TaskFinishCounterEntry entry = this._finishCntMap.SearchOrCreate(cmd._taskFinishCounterInfo.dataList[i].groupID);
            if (entry != null)
            {
                entry.updateTime = cmd._taskFinishCounterInfo.dataList[i].updateTime;
                entry.timeStampComplete = cmd._taskFinishCounterInfo.dataList[i].timeStampComplete;
                entry.finishCount = cmd._taskFinishCounterInfo.dataList[i].finishCount;
                entry.timeStampDeliver = cmd._taskFinishCounterInfo.dataList[i].timeStampDeliver;

                uint taskID = 0;
                // IsGroupIDPointToAchievementTask fills taskID through ref. Groups that are not
                // achievements still have their counter updated above but never enter the recent
                // list.
                if (taskMan != null && taskMan.IsGroupIDPointToAchievementTask((int)cmd._taskFinishCounterInfo.dataList[i].groupID, ref taskID))
                {
                    UETaskDef.UETask task = taskMan.GetTaskTempByID(taskID);
                    if (task == null || !task.canBeShown)
                    {
                        // This continue only skips the recent list, because the counter entry has
                        // already been updated.
                        continue;
                    }
                    if (this._recentFinishedAchievements.Count < RECENT_ACHIEVEMENT_COUNT)
                    {
                        this._recentFinishedAchievements.Add(entry);
                        // 数量已有10个，这里面发生了排序
                        if (this._recentFinishedAchievements.Count == RECENT_ACHIEVEMENT_COUNT)
                        {
                            this.SortRecentAchievementList();
                        }
                    }
                    else if (this._recentFinishedAchievements.Count == RECENT_ACHIEVEMENT_COUNT)
                    {
                        this.HandleNewFinishedAchievement(entry);
                    }
                }
            }
        }

        DlgMainTask mainTaskDlg = UEGlobal.GetUIMan().GetDialog<DlgMainTask>();
        if (mainTaskDlg != null)
        {
            mainTaskDlg.RefreshTaskData();
        }

        // CheckSetTraceBountyTask returns false whenever it leaves the trace alone, including when
        // the traced task is still held. SetActivityOnTrace then overwrites traceTask only if
        // UEActivityMan returns a positive ID for 0.
        if (!this.CheckSetTraceBountyTask())
        {
            this.SetActivityOnTrace(0);
        }

		UIUnlockMan.GetInstance ().CheckLock ();
    }

    /// <summary>
    /// Writes UEActivityMan's trace ID for taskID into traceTask only when it is positive, so a
    /// zero result leaves the current trace as it is. GetTraceID is called twice, once to test and
    /// once to store. The snapshot and bounty-complete paths pass the default 0, while activity
    /// completions pass the finished task's ID.
    /// </summary>
    public void SetActivityOnTrace(uint taskID=0)
    {
        if (this.mActivity == null)
        {
            this.mActivity = new UEActivityMan();
        }
        if (this.mActivity.GetTraceID(taskID) > 0)
        {
            UEGlobal.GetGame().Config.GameSet.traceTask = this.mActivity.GetTraceID(taskID);
        }
    }

    /// <summary>
    /// Picks a bounty task to trace when the current trace no longer points at a held task. If any
    /// fake bounty task matches the host's adventure level, it returns false without tracing.
    /// Otherwise it walks every real bounty task in data order and traces the first one that is
    /// held, not yet complete and not ready to claim, returning true. It returns false when none
    /// qualifies.
    /// </summary>
    public bool CheckSetTraceBountyTask()
    {
        // A traced task that is still held keeps its trace.
        UETaskDef.ActiveTask activeTask = this.GetActiveTaskByID(UEGlobal.GetGame().Config.GameSet.traceTask);
        if (activeTask != null)
        {
            return false;
        }

        List<uint> lstTask = new List<uint>();
        int curHostLv = UEGlobal.GetHostAdventureLv();
        // Fake bounty tasks are filtered by the host's current adventure level, while real bounty
        // tasks are taken unfiltered.
        List<UIDataBountyTaskFake> fakeList = UIDataUtil.GetLstBountyTaskFake();
        if (fakeList != null)
        {
            for (int i = 0; i < fakeList.Count; i++)
            {
                if (fakeList[i].adventureLV == curHostLv)
                {
                    lstTask.Add((uint)fakeList[i].taskId);
                }
            }
        }

        if (lstTask.Count < 1)
        {
            List<UIDataBountyTask> realList = UIDataUtil.GetLstBountyTask();
            if (realList != null)
            {
                for (int i = 0; i < realList.Count; i++)
                {
                    lstTask.Add((uint)realList[i].taskID);
                }
            }
        }
        else
        {
            return false;
        }

        for (int i = 0; i < lstTask.Count; ++i)
        {
            // With times 1, IsTaskComplete compares a counted task against its template's
            // maxFinishCount, so a counted bounty is skipped only once it is fully used up.
            if (this.IsTaskComplete(lstTask[i], 1))
            {
                continue;
            }

            UETaskDef.ActiveTask task =  this.GetActiveTaskByID(lstTask[i]);
            // Tasks not held, and tasks already ready to claim, are passed over, so the trace
            // lands on work still in progress.
            if (task == null || this.CanGetTaskAward(lstTask[i]))
            {
                continue;
            }

            SetTraceBountyTask(lstTask[i]);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Linear search using ==. The FINISH_TIME handler uses it to choose between re-sorting and
    /// inserting.
    /// </summary>
    private bool IsEntryInRecentFinishedAchievements(UETaskDef.TaskFinishCounterEntry entry)
    {
        for (int i = 0; i < this._recentFinishedAchievements.Count; i++)
        {
            if (this._recentFinishedAchievements[i] == entry)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Bubble sort with the newest timeStampDeliver first: each pass swaps neighbours that are in
    /// ascending order. For [5, 9, 7], the first pass gives [9, 5, 7] and then [9, 7, 5], and the
    /// second pass swaps nothing. Equal stamps are never swapped, so they keep their insertion
    /// order. With n entries it makes about n²/2 comparisons, which is small at ten.
    /// </summary>
    private void SortRecentAchievementList()
    {
        if (this._recentFinishedAchievements == null)
        {
            return;
        }

        for (int i = 0; i < this._recentFinishedAchievements.Count - 1; i++)
        {
            for (int j = 0; j < this._recentFinishedAchievements.Count - 1 - i; j++)
            {
                if (this._recentFinishedAchievements[j].timeStampDeliver <
                    this._recentFinishedAchievements[j + 1].timeStampDeliver)
                {
                    UETaskDef.TaskFinishCounterEntry temp = this._recentFinishedAchievements[j + 1];
                    this._recentFinishedAchievements[j + 1] = this._recentFinishedAchievements[j];
                    this._recentFinishedAchievements[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// Inserts newEntry before the first entry with an older timeStampComplete, then drops the last
    /// entry if the list is over RECENT_ACHIEVEMENT_COUNT. For stamps [90, 70, 50], a new 80 gives
    /// [90, 80, 70, 50]. If no entry is older, the new one is appended only while there is room, so
    /// on a full list an entry older than all ten is discarded. An empty list simply takes the
    /// entry.
    /// </summary>
    private void HandleNewFinishedAchievement(UETaskDef.TaskFinishCounterEntry newEntry)
    {
        if (this._recentFinishedAchievements == null)
        {
            return;
        }

        if (this._recentFinishedAchievements.Count > 0)
        {
            for (int i = 0; i < this._recentFinishedAchievements.Count; i++)
            {
                if (this._recentFinishedAchievements[i].timeStampComplete < newEntry.timeStampComplete)
                {
                    this._recentFinishedAchievements.Insert(i, newEntry);
                    if (this._recentFinishedAchievements.Count > RECENT_ACHIEVEMENT_COUNT)
                    {
                        this._recentFinishedAchievements.RemoveAt(this._recentFinishedAchievements.Count - 1);
                    }
                    return;
                }
            }

            if (this._recentFinishedAchievements.Count < RECENT_ACHIEVEMENT_COUNT)
            {
                this._recentFinishedAchievements.Add(newEntry);
            }
        }
        else
        {
            this._recentFinishedAchievements.Add(newEntry);
        }
    }

    /// <summary>
    /// Applies one incremental server notification, chosen by cmd.taskBase.reason. Cases that touch
    /// a traced or visible task set taskNeedRefresh and taskID, so that one main-task cell is
    /// refreshed after the switch. The welfare dialogs are refreshed with the notified ID after
    /// every case that reaches the end. Cases that return early, because the task manager or
    /// template is missing, skip both refreshes, and unknown reasons get only the trailing
    /// refreshes.
    /// </summary>
    public void OnCmdVARTaskData(UEGSS2CTaskVARData cmd)
    {
        // check if need to refresh taskdlg
        bool taskNeedRefresh = false;
        uint taskID = 0;

        switch (cmd.taskBase.reason)
        {
            #region task new

            // A newly accepted task. It is reported through DataBreakPoint,
            // SendGrowthyAchievementEvent and OnHelpEvent, then built from the notify data, given
            // an end time and added to the active list. The trace, red point and animation logic
            // that follows finds it again through that list.
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_NEW:
                {
                    if (cmd.notifyNewTask != null)
                    {
                        UETaskMan taskMan = UEGlobal.GetTaskMan();
                        if (taskMan == null)
                        {
                            return;
                        }

                        // An unknown template is logged and the notification is dropped, which
                        // also skips the trailing welfare refresh.
                        UETaskDef.UETask task = taskMan.GetTaskTempByID(cmd.taskBase.id);
                        if (task == null)
                        {
                            BelraVex.UELogMan.LogError("task template cann't find the right task data,id = " + cmd.taskBase.id);
                            return;
                        }

                        SDKMan.GetInstance().DataBreakPoint("Game_Task_Accept", string.Format("type:{0} id:{1}", task.taskType.ToString(), cmd.taskBase.id.ToString()));

						// Daily tasks are tagged DAILY, and every other task type is tagged
						// DEFAULT.
						GROWTHY_ACHIEVEMENT_CAT typeparam = GROWTHY_ACHIEVEMENT_CAT.DEFAULT;
						if (task.taskType == UETaskDef.TaskType.TASK_DAILY)
						{
							typeparam = GROWTHY_ACHIEVEMENT_CAT.DAILY;
						}
						UEGrowthyMan.SendGrowthyAchievementEvent(GROWTHY_ACHIEVEMENT_TAG.QUEST, typeparam, task.taskName.ToString(), task.taskId);
						

                        if (UEGlobal.GetHelpMan() != null)
                        {
                            UEGlobal.GetHelpMan().OnHelpEvent((int)HelpMask.HelpEvent.EventTask, (int)cmd.taskBase.id, -1, null);
                        }

                        UETaskDef.ActiveTask newTask = new UETaskDef.ActiveTask(cmd.taskBase.id);
                        newTask.timeStampReceiveTask = cmd.notifyNewTask.curTime;
                        newTask.quality = cmd.notifyNewTask.quality;
                        newTask.taskState = 0;
                        // Copies the first subTags.size entries of tagsIndex, in order, as the
                        // task's sub-target IDs.
                        for (int i = 0; i < cmd.notifyNewTask.subTags.size; i++)
                        {
                            newTask.subTargetIDList.Add(cmd.notifyNewTask.subTags.tagsIndex[i]);
                        }
                        CalculateEndTime(ref newTask);
                        this._activeTaskList.AddActiveTask(newTask);

						//更改名字
						if (newTask.IsRenameTask() )
						{
							UEGlobal.GetUIMan().OpenDialog<DlgHostRename>(false);
						}
                        newTask.HandleNewTaskOpertation();

                        // forceTrace moves the trace to the new task. Key and branch tasks take
                        // the branch trace, which needs the task to be held and so must come after
                        // AddActiveTask. Region tasks are not traced. All other tasks use the
                        // bounty trace, which still refuses fake or hidden tasks.
                        if (newTask.taskTemp.forceTrace)
                        {
                            if (newTask.taskTemp.IsKeyTask() || newTask.taskTemp.IsBranch())
                            {
                                SetTraceBranchTask(newTask.taskTID);
                            }
                            else if (!newTask.taskTemp.IsRegionTask())
                            {
                                SetTraceBountyTask(newTask.taskTID);
                            }
                        }

                        // A bounty that is issued again first has its old finish record cleared
                        // for this ID, before the bounty dialog is told about the new task.
                        // CheckSetTraceBountyTask then moves the trace only if the current traced
                        // task is no longer held.
                        if (newTask.taskTemp.IsBounty())
                        {
                            if (this._activeTaskList != null
                            && this._activeTaskList.GetBountyFinishState(cmd.taskBase.id) != null)
                            {
                                this._activeTaskList.CleanBountyFinishState(cmd.taskBase.id);
                            }

                            taskNeedRefresh = true;
                            taskID = newTask.taskTID;

                            CheckSetTraceBountyTask();

                            {
                                DlgBountyTask dlg = UEGlobal.GetUIMan().GetDialog<DlgBountyTask>();
                                if (dlg != null)
                                {
                                    dlg.ServerRefreshCallBack(newTask.taskTID);
                                }
                            }
                        }
                        else if (newTask.taskTemp.IsAdventure())
                        {
                            taskNeedRefresh = true;
                            taskID = newTask.taskTID;

                            this.CheckSetTraceBountyTask();
                        }
                        else if (newTask.taskTemp.IsKeyTask() || newTask.taskTemp.IsBranch())
                        {
                            DlgMainTask dlg = UEGlobal.GetUIMan().GetDialog<DlgMainTask>();
                            if (dlg != null)
                            {
                                dlg.ShowNewTip();
                            }
                            DlgFeederTask feederDlg = UEGlobal.GetUIMan().GetDialog<DlgFeederTask>();
                            if (feederDlg != null)
                            {
                                feederDlg.RefreshData();
                            }

                            // The red point applies only to shown branch tasks, not key tasks. It
                            // is gated by task_limit in the first red-point level row, and a
                            // missing or empty table gives no red point.
                            if (UEGlobal.GetRedPointMan() != null && newTask.taskTemp.canBeShown && newTask.taskTemp.IsBranch())
                            {
                                List<UIDataRedPointLevel> redlst = UIDataUtil.GetLstRedPointLevel();
                                int curLv = UEGlobal.GetHostPlayerLevel();
                                if (redlst != null && redlst.Count > 0)
                                {
                                    if (!UEGlobal.IsLimited(redlst[0].task_limit))
                                    {
                                        RedPointFeederTaskNew[cmd.taskBase.id] = true;
                                        UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.FeederTask, true);
                                    }
                                }
                            }
                        }

                        // The main task dialog animates the task only when the new task has become
                        // the active main or region task. The auto-run below is nested here, so it
                        // also needs that dialog to be open.
                        if (newTask == _activeTaskList.GetActiveMainTask()
                        || newTask == _activeTaskList.GetActiveRegionTask())
                        {
                            DlgMainTask dlg = UEGlobal.GetUIMan().GetDialog<DlgMainTask>();
                            if (dlg != null)
                            {
                                DlgMainTask.TaskAniParam param = new DlgMainTask.TaskAniParam();
                                param.aniType = DlgMainTask.TaskAniType.TASK_RECEIVE;
                                param.taskTID = cmd.taskBase.id;
                                dlg.PlayTaskAni(param);

                                // auto trans
                                UERobot robot = UEGlobal.GetRobot();
                                // Auto-run continues only for a robot that is running and for
                                // which IsSourceFromMannual is true, and only for tasks without
                                // the help-transfer instance. Outside instances and the chaos maze
                                // map it drives key tasks only; inside them, region tasks only.
                                if (robot != null && robot.IsRunning() && robot.IsSourceFromMannual() && !newTask.IsTaskHelpTransInstance())
                                {
                                    if (!UEPlayerUtil.IsHostInInstance() && !UEPlayerUtil.IsHostInChaosMazeMap())
                                    {
                                        if (newTask.taskTemp.IsKeyTask())
                                        {
                                            UETaskUtil.HandleTaskHelpOperation(cmd.taskBase.id, false);
                                        }
                                    }
                                    else
                                    {
                                        if (newTask.taskTemp.IsRegionTask()) // 副本
                                        {
                                            UETaskUtil.HandleTaskHelpOperation(cmd.taskBase.id, false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            #endregion

            #region change SlotNum
            // Sets or adds the count for one slot of a held task. Notifications for tasks the host
            // does not hold are ignored.
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_SLOT_SET_NUM:
                {
                    if (cmd.notifySlotSetNum != null)
                    {
                        UETaskDef.ActiveTask task = GetActiveTaskByID(cmd.taskBase.id);
                        if (task != null)
                        {
                            if (task.slotNumMap.ContainsKey(cmd.notifySlotSetNum.slotID))
                            {
                                task.slotNumMap[cmd.notifySlotSetNum.slotID] = cmd.notifySlotSetNum.slotNum;
                            }
                            else
                            {
                                task.slotNumMap.Add(cmd.notifySlotSetNum.slotID, cmd.notifySlotSetNum.slotNum);
                            }

                            taskNeedRefresh = true;
                            taskID = task.taskTID;
                        }
                    }
                }
                break;
            #endregion

            #region task give up
            // Giving up only removes the task. No cell refresh is requested and both traces are
            // left unchanged.
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_GIVE_UP:
                {
                    UETaskDef.ActiveTask task = GetActiveTaskByID(cmd.taskBase.id);
                    if (task != null)
                    {
                        this._activeTaskList.RemoveActiveTask(task);
                    }
                }
                break;
            #endregion

            #region task complete
            // The server closes out a task. If it never reached TS_SUCCESS this is a failure:
            // failure handling runs and the task is removed. Otherwise the success path records
            // completion, removes the task, runs completion handling and refreshes the UI by task
            // type. For a task the host does not hold, only the trailing welfare refresh runs.
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_COMPLETE:
                {
                    UETaskDef.ActiveTask task = GetActiveTaskByID(cmd.taskBase.id);
                    if (task != null)
                    {
                        SDKMan.GetInstance().DataBreakPoint("Game_Task_Clear", string.Format("type:{0} id:{1}", task.taskTemp.taskType.ToString(), cmd.taskBase.id.ToString()));

                        if (UEDistrictConf.IsJapanBreakPoint())
                        {
                            UEJapanUtil.ReportTaskComplete(cmd.taskBase.id);
                        }
						
                        // 坐骑任务完成检查
                        List<UIDataMount> list = UIDataUtil.GetLstMount();
                        // Checks every mount config against the completed task. One specific mount
                        // id queues MOUNT_UNLOCK when its unlock task matches. Any mount whose
                        // time-limit activation task matches queues MOUNT_TIME_LIMIT_ACTIVE and
                        // ends the scan, so at most one such action is queued per completion.
                        // Mounts without a config are skipped.
                        for(int i = 0; i < list.Count; ++i)
                        {
                            UIDataMount d = list[i];
                            MOUNT_CONFIG cfg = UEDataUtil.GetMountConfig(d.tid);
                            if (cfg != null)
                            {
                                // 载剑云游任务
                                if (cfg.id == 2367 && cfg.unlock_req_mount_task_id1 == task.taskTID)
                                {
                                    if (UEGlobal.GetQuickActionMan() != null)
                                    {
                                        UEGlobal.GetQuickActionMan().AddNewAction(UEQuickActionMan.ActionType.MOUNT_UNLOCK, cfg.id);
                                    }
                                }
                                if (cfg.time_limit_active_task_tid == task.taskTID)
                                {
                                    if (UEGlobal.GetQuickActionMan() != null)
                                    {
                                        UEGlobal.GetQuickActionMan().AddNewAction(UEQuickActionMan.ActionType.MOUNT_TIME_LIMIT_ACTIVE, cfg.id);
                                    }
                                    break;
                                }
                            }
                        }
                        
                        // A failed completion requests a cell refresh and runs failure handling
                        // while the task is still listed, and only then removes it.
                        if (!task.DoesTaskHasState(UETaskDef.ActiveTask.StateFlag.TS_SUCCESS))
                        {
                            taskNeedRefresh = true;
                            taskID = task.taskTID;
                            task.HandleTaskFailedOperation();
                            this._activeTaskList.RemoveActiveTask(task);
                        }
                        else
                        {
                            // add this for gm's need: record id 214's task to log. According to Task System plan
                            if (cmd.taskBase.id == 214)
                            {
                                // Extra analytics event sent only for this one task ID. It carries
                                // the server cluster ID, the SDK uid and the character ID.
                                Dictionary<string, string> new_event = new Dictionary<string, string>();
                                new_event.Add("af_success", "succed");

                                string serverId = UEGlobal.GetSession().curSever.ServerClusterId.ToString();
                                string charID = UEGlobal.GetSession().CharacterID.ToString();
                                string accout = SDKMan.GetInstance().uid;

                                new_event.Add("af_server", serverId);
                                new_event.Add("af_account", accout);
                                new_event.Add("af_char", charID);

                                SDKMan.GetInstance().AnalyticsTask("NewBie", new_event);
                            }

                            if (UEGlobal.GetHelpMan() != null)
                            {
                                UEGlobal.GetHelpMan().OnHelpEvent((int)HelpMask.HelpEvent.EventTaskDone, (int)cmd.taskBase.id, -1, null);
                            }

                            // 记录已完成关键剧情/支线/资源任务
                            if (task.taskTemp.needRecord)
                            {
                                // Only templates flagged needRecord set the finished bit here.
                                // That bit is what IsTaskComplete reads for templates without
                                // recFinishCount.
                                _finishedTaskList.SetTaskFinish(cmd.taskBase.id, true);
                            }

                            if (task.taskTemp.IsAchievement())
                            {
                                // Achievements whose reward the client must claim join the award
                                // list, which CanGetTaskAward reads. COMPLETE_AWARD removes them
                                // again.
                                if (task.taskTemp.DoNeedClientGetAward())
                                {
                                    this._activeTaskList.AddAwardTask(cmd.taskBase.id);
                                }

                                // add for 'growthy statistic'
                                UEGrowthyMan.SendGrowthyAchievementEvent(GROWTHY_ACHIEVEMENT_TAG.ACHIEVEMENT, GROWTHY_ACHIEVEMENT_CAT.EXPERIENCE, task.taskTemp.taskName.ToString(), task.taskTemp.taskId);
                            }

                            // The task leaves the active list before HandleTaskCompleteOperation
                            // runs. The local variable keeps its template available for the
                            // per-type UI branches below.
                            _activeTaskList.RemoveActiveTask(task);
                            task.HandleTaskCompleteOperation();

							//关闭
							if (task.IsRenameTask() )
							{
								DlgHostRename rn = UEGlobal.GetUIMan().GetDialog<DlgHostRename>();
								if(rn != null)
								{
									rn.Close();
								}
							}	
                       
                            if (task.taskTemp.IsAchievement())
                            {
								// Same popup gate as in the snapshot handler: not on the central
								// server, not cross-server, not in a forbidding map, a shown
								// template, and the ID listed by some achievement record.
								if(!UEGlobal.IsServerCentral () && !UEGlobal.GetServerListMan ().IsCrossServer(UEGlobal.GetSession ().curSever.OrigClusterId) 
									&& !UEPlayerUtil.IsHostInSpecialMapForbidShowTaskFinish() && task.taskTemp.canBeShown && IsAchieveIdInXML(task.taskTemp.taskId))
								{
                                    DlgTaskComplete dlg = UEGlobal.GetUIMan().OpenDialog<DlgTaskComplete>(false);
                                    if (dlg != null)
									{
                                        dlg.ShowTaskComplte(task.taskTemp.taskId);
									}
								}

                                // The achievement dialog is told about the completion whether or
                                // not the popup was shown.
                                DlgAdventureAchieve achieveDlg = UEGlobal.GetUIMan().GetDialog<DlgAdventureAchieve>();
                                if (achieveDlg != null)
                                {
                                    achieveDlg.AchievementDataUpdateCallBack(cmd.taskBase.id);
                                }
                            }
                            else if (task.taskTemp.IsAdventure())
                            {
                                // An adventure completion always shows a notice. The level dialog
                                // updates its cell only when it is open.
                                UEGlobal.ShowNotify(UEGlobal.GetString("ADVENTURE_COMPLETE"), DlgTipMan.MessageType.SPECIAL);

                                DlgAdventureLevel dlg = UEGlobal.GetUIMan().GetDialog<DlgAdventureLevel>();
                                // 可能是奇遇行动前完成
                                if (dlg != null)
                                {
                                    dlg.RefreshTaskCell(cmd.taskBase.id, true);
                                }
                            }
                            else if (task.taskTemp.IsBounty())
                            {
                                // If the completed bounty was traced, a new bounty is picked. When
                                // none qualifies, SetActivityOnTrace() may move the trace to an
                                // activity, but only if it gets a positive ID.
                                if (UEGlobal.GetGame().Config.GameSet.traceTask == task.taskTID)
                                {
                                    if (!this.CheckSetTraceBountyTask())
                                    {
                                        this.SetActivityOnTrace();
                                    }
                                }
                                                                
                                // 加入完成情况map
                                if (task.subTargetIDList.Count >= 1)
                                {
                                    // The first sub-target index is stored as the bounty's finish
                                    // record. A bounty with no sub-targets is only logged.
                                    _activeTaskList.AddBountyFinishData(task.taskTID,
                                        task.quality, task.subTargetIDList[0]);
                                }
                                else
                                {
                                    BelraVex.UELogMan.LogError("bounty task do not have any sub target!");
                                }

                                DlgBountyTask dlg = UEGlobal.GetUIMan().GetDialog<DlgBountyTask>();                                
                                if (dlg != null)
                                {
                                    dlg.ServerFinishedCallBack(cmd.taskBase.id);
                                }
                            }
                            else if (task.taskTemp.IsActivity())
                            {
                                DlgActivityInfo activeDlg = UEGlobal.GetUIMan().GetDialog<DlgActivityInfo>();
                                if (activeDlg != null)
                                {
                                    activeDlg.RefreshActivity();
                                }
                                DlgActivityTimeLimit dlgTime = UEGlobal.GetUIMan().GetDialog<DlgActivityTimeLimit>();
                                if (dlgTime != null)
                                {
                                    dlgTime.RefreshActivity();
                                }
                                DlgLeagueActivity dlgLeague = UEGlobal.GetUIMan().GetDialog<DlgLeagueActivity>();
                                if (dlgLeague != null)
                                {
                                    dlgLeague.RefreshActivity();
                                }
                                if (task != null)
                                {
                                    // When this activity was the traced task, UEActivityMan is
                                    // asked for a new trace ID based on it.
                                    if (UEGlobal.GetGame().Config.GameSet.traceTask == task.taskTID)
                                    {
                                        this.SetActivityOnTrace(task.taskTID);
                                    }
                                }
                                DlgLeagueDonation dlgDonation = UEGlobal.GetUIMan().GetDialog<DlgLeagueDonation>();
                                if (dlgDonation != null)
                                {
                                    // The donation counts refresh only for these listed task IDs.
                                    if (task.taskTID == 736 || task.taskTID == 884 || task.taskTID ==885)
                                    {
                                        dlgDonation.RefreshTimes();
                                    }
                                }

                                DlgActivityInfo dlgInfo = UEGlobal.GetUIMan().GetDialog<DlgActivityInfo>();
                                if (dlgInfo != null)
                                {
                                    if (task.taskTID == 1382)
                                    {
                                        dlgInfo.RefreshActivity();
                                    }
                                }
                            }
                            else if (task.taskTemp.IsBranch() || task.taskTemp.IsKeyTask())
                            {
                                UEHostTask taskman = UEGlobal.GetHostTaskMan();
                                // The branch trace is cleared through the global host task object,
                                // and only when it points at this task.
                                if (taskman != null && taskman.GetTraceBranchTaskID() == task.taskTID)
                                {
                                    taskman.ResetTraceBranchTask();
                                }

                                DlgFeederTask dlg = UEGlobal.GetUIMan().GetDialog<DlgFeederTask>();
                                if (dlg != null)
                                {
                                    dlg.RefreshData();
                                }
                            }

                            // 追踪侦查行动已经成功
                            // 追踪侦查假任务
                            if (UEGlobal.IsFakeBountyTask(cmd.taskBase.id))
                            {
                                // Fake bounty IDs are checked by ID rather than template type,
                                // after the type branches above. A traced fake task triggers a new
                                // bounty pick.
                                if (UEGlobal.GetGame().Config.GameSet.traceTask == task.taskTID)
                                {
                                    this.CheckSetTraceBountyTask();
                                }

                                DlgBountyTask dlg = UEGlobal.GetUIMan().GetDialog<DlgBountyTask>();
                                if (dlg != null)
                                {
                                    dlg.ServerFinishedCallBack(cmd.taskBase.id);
                                }
                            }

							// UI locks and preview pushes are checked again after every successful
							// completion.
							UIUnlockMan.GetInstance ().CheckLock ();

                            UEPreviewPush previewMgr = UEGlobal.GetPreviewPush();
                            if (previewMgr != null)
                            {
                                previewMgr.TriggerPush(UEPreviewPush.TRIGGER_TYPE.TRIGGER_COMPLETE_TASK, (int)cmd.taskBase.id);
                            }
                        }
                    }
                }
                break;
            #endregion

            #region 成就可领取
		    // The client has claimed a reward. The ID leaves the award list, and the achievement
		    // or feeder dialog refreshes depending on the template type. A missing task manager or
		    // template returns early and skips the welfare refresh after the switch.
		    case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_COMPLETE_AWARD:
                {
                    UETaskMan taskMan = UEGlobal.GetTaskMan();
                    if (taskMan == null)
                    {
                        return;
                    }

                    UETaskDef.UETask task = taskMan.GetTaskTempByID(cmd.taskBase.id);
                    if (task == null)
                    {
                        return;
                    }

                    this._activeTaskList.RemoveAwardTask(cmd.taskBase.id);

                    // refresh achievement dlg
                    if (task.IsAchievement())
                    {
                        DlgAdventureAchieve dlg = UEGlobal.GetUIMan().GetDialog<DlgAdventureAchieve>();
                        if (dlg != null)
                        {
                            dlg.AchievementDataUpdateCallBack(cmd.taskBase.id);
                        }
                    }
                    if (task.IsBranch() || task.IsKeyTask())
                    {
                        DlgFeederTask dlg = UEGlobal.GetUIMan().GetDialog<DlgFeederTask>();
                        if (dlg != null)
                        {
                            dlg.RefreshData();
                        }
                    }                                
                }
                break;
            #endregion

            #region error code
            // The server's numeric code is cast to TaskErrorCode and shown through
            // NotifyTaskError.
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_ERROR_CODE:
                {
                    if (cmd.notifyTaskError != null)
                    {
                        NotifyTaskError((UETaskDef.TaskErrorCode)cmd.notifyTaskError.errCode);
                    }
                    break;
                }
            #endregion

            #region task finish
            // Sets the task's state flags from the server without removing the task; removal waits
            // for COMPLETE. The robot is told to end work on the task first. On success, shown key
            // and region tasks animate, dailies show a completion popup under the usual server and
            // map gates, adventures refresh their cell and queue an upgrade action, and traced
            // bounty, branch or key tasks request a cell refresh.
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_FINISHED:
                {
                    if (cmd.notifyTaskFinished != null)
                    {
                        UETaskDef.ActiveTask task = GetActiveTaskByID(cmd.taskBase.id);
                        if (task != null)
                        {
                            UERobot robot = UEGlobal.GetRobot();
                            if (robot != null)
                            {
                                robot.EndForTask(cmd.taskBase.id);
                            }

                            // The server's state replaces the local flags outright.
                            task.taskState = cmd.notifyTaskFinished.state;

                            if (task.DoesTaskHasState(UETaskDef.ActiveTask.StateFlag.TS_SUCCESS))
                            {
                                SDKMan.GetInstance().DataBreakPoint("Game_Task_Success", string.Format("type:{0} id:{1}", task.taskTemp.taskType.ToString(), cmd.taskBase.id.ToString()));

                                if (task.taskTemp.IsKeyTask() || task.taskTemp.IsRegionTask())
                                {
                                    if (task.taskTemp.canBeShown)
                                    {
                                        DlgMainTask mainTaskDlg = UEGlobal.GetUIMan().GetDialog<DlgMainTask>();
                                        if (mainTaskDlg != null)
                                        {
                                            DlgMainTask.TaskAniParam param = new DlgMainTask.TaskAniParam();
                                            param.aniType = DlgMainTask.TaskAniType.TASK_FINISHED;
                                            param.taskTID = cmd.taskBase.id;
                                            mainTaskDlg.PlayTaskAni(param);
                                        }
                                    }
                                }

                                // 日常任务
                                if (task.taskTemp.IsDaily())
                                {
									if(!UEGlobal.IsServerCentral () && !UEGlobal.GetServerListMan ().IsCrossServer(UEGlobal.GetSession ().curSever.OrigClusterId)
										&& !UEPlayerUtil.IsHostInSpecialMapForbidShowTaskFinish())
									{
                                        DlgTaskComplete dlg = UEGlobal.GetUIMan().OpenDialog<DlgTaskComplete>(false);
                                        if (dlg != null)
										{
                                            dlg.ShowTaskComplte(task.taskTemp.taskId);
										}
									}
                                }
                                else if (task.taskTemp.IsAdventure())
                                {
                                    DlgAdventureLevel dlg = UEGlobal.GetUIMan().GetDialog<DlgAdventureLevel>();
                                    if (dlg != null)
                                    {
                                        dlg.RefreshTaskCell(cmd.taskBase.id, false);
                                    }

                                    if (UEGlobal.GetQuickActionMan() != null)
                                    {
                                        UEGlobal.GetQuickActionMan().AddNewAction(UEQuickActionMan.ActionType.UPGRADE_ADVENTURE, cmd.taskBase.id);
                                    }
                                }
                                else if (task.taskTemp.IsBounty() && GetTraceTaskID() == task.taskTID)
                                {
                                    taskNeedRefresh = true;
                                    taskID = task.taskTID;
                                }
                                else if (task.taskTemp.IsBranch() || task.taskTemp.IsKeyTask())
                                {
                                    if (GetTraceBranchTaskID() == task.taskTID)
                                    {
                                        taskNeedRefresh = true;
                                        taskID = task.taskTID;

                                        DlgFeederTask dlg = UEGlobal.GetUIMan().GetDialog<DlgFeederTask>();
                                        if (dlg != null)
                                        {
                                            dlg.RefreshData();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A failure is only reported to analytics here; cleanup comes with
                                // COMPLETE.
                                SDKMan.GetInstance().DataBreakPoint("Game_Task_Failed", string.Format("type:{0} id:{1}", task.taskTemp.taskType.ToString(), cmd.taskBase.id.ToString()));
                            }
                        }
                    }
                    break;
                }
            #endregion

            #region sub target finish
            // Marks one sub-target done, runs the sub-target hook with the same index, and
            // requests a refresh of the task's cell.
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_SUB_FINISHED:
                {
                    if (cmd.notifySubTargetFinished != null)
                    {
                        UETaskDef.ActiveTask task = GetActiveTaskByID(cmd.taskBase.id);
                        if (task != null)
                        {
                            task.SetSubTargetFinishedState(cmd.notifySubTargetFinished.subTargetIdx);                      
                            task.HandleSubTargetCompleteOperation((int)cmd.notifySubTargetFinished.subTargetIdx);

                            taskNeedRefresh = true;
                            taskID = task.taskTID;
                        }
                    }
                    break;
                }
            #endregion

            #region dungen protect obj id
            // Stores the object the dungeon task protects in the task's NPCID.
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_PROTECT_OBJ:
                {
                    if (cmd.notifyProtectObj != null)
                    {
                        UETaskDef.ActiveTask task = GetActiveTaskByID(cmd.taskBase.id);
                        if (task != null)
                        {
                            task.NPCID = cmd.notifyProtectObj.objID;
                        }
                    }
                    break;
                }
            #endregion

            #region remove finished record
            // Removes only the finished bit and leaves the group's counter. CLEAR_FIN_REC, by
            // contrast, goes through RemoveFinishedTask and drops both.
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_REMOVE_FINISH_RECORD:
                {
                    _finishedTaskList.RemoveTask(cmd.taskBase.id);
                    break;
                }
            #endregion

            #region dungen update finish time
            // Carries new finish counters for a task. Held tasks of the bounty, daily, activity,
            // IsTreature or branch kinds are removed from the active list. The group's counter
            // entry is then created or overwritten, and the recent-achievement list and the
            // activity trace are updated from it. Whenever the payload is present, the daily,
            // weekly, menu, strength, midas, bounty, feeder and dungeon dialogs refresh.
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_FINISH_TIME:
                {
                    if (cmd.notifyFinishTime != null)
                    {
                        UETaskDef.ActiveTask task = GetActiveTaskByID(cmd.taskBase.id);
                        if (task != null)
                        {
                            if (task.taskTemp.IsBounty() || task.taskTemp.IsDaily()
                                || task.taskTemp.IsActivity() || task.taskTemp.IsTreature() || task.taskTemp.IsBranch())
                            {
                                _activeTaskList.RemoveActiveTask(task);
                            }
                        }

                        UETaskMan taskMan = UEGlobal.GetTaskMan();
                        if (taskMan != null)
                        {
                            int groupID = taskMan.GetGroupOrderIDByTaskID(cmd.taskBase.id);
                            // Negative group order IDs are skipped; only groups of zero or more
                            // get a counter entry.
                            if (groupID >= 0)
                            {
                                UETaskDef.TaskFinishCounterEntry entry = this._finishCntMap.SearchOrCreate((uint)groupID);
                                if (entry != null)
                                {
                                    entry.timeStampComplete = cmd.notifyFinishTime.timeStampComplete;
                                    entry.finishCount = cmd.notifyFinishTime.finishCount;
                                    entry.timeStampDeliver = cmd.notifyFinishTime.timeStampDeliver;
                                    entry.updateTime = cmd.notifyFinishTime.updateTime;
                                    UETaskDef.UETask t = taskMan.GetTaskTempByID(cmd.taskBase.id);
                                    if (t != null && t.IsAchievement() && t.canBeShown)
                                    {
                                        // An entry already in the recent list has new stamps, so
                                        // the list is re-sorted in place. Otherwise the entry is
                                        // inserted by completion time and may push out the last
                                        // one.
                                        if (this.IsEntryInRecentFinishedAchievements(entry))
                                        {
                                            this.SortRecentAchievementList();
                                        }
                                        else
                                        {
                                            this.HandleNewFinishedAchievement(entry);
                                        }
                                    }
                                    if (t != null && t.IsActivity())
                                    {
                                        DlgActivityInfo activeDlg = UEGlobal.GetUIMan().GetDialog<DlgActivityInfo>();
                                        if (activeDlg != null)
                                        {
                                            activeDlg.RefreshActivity();
                                        }

                                        DlgActivityTimeLimit activityDlg = UEGlobal.GetUIMan().GetDialog<DlgActivityTimeLimit>();
                                        if (activityDlg != null)
                                        {
                                            activityDlg.RefreshActivity();
                                        }
                                        DlgLeagueActivity dlgLeague = UEGlobal.GetUIMan().GetDialog<DlgLeagueActivity>();
                                        if (dlgLeague != null)
                                        {
                                            dlgLeague.RefreshActivity();
                                        }
                                        // Finishing any task in the traced task's group, or the
                                        // traced task itself, makes UEActivityMan recompute the
                                        // trace.
                                        if (taskMan.GetGroupOrderIDByTaskID(cmd.taskBase.id) == taskMan.GetGroupOrderIDByTaskID(UEGlobal.GetGame().Config.GameSet.traceTask)
                                            || UEGlobal.GetGame().Config.GameSet.traceTask == cmd.taskBase.id)
                                        {
                                            this.SetActivityOnTrace(UEGlobal.GetGame().Config.GameSet.traceTask);
                                        }
                                    }
                                }
                            }
                        }


                        // refalsh info on task panel
                        DlgDailyTask dlg = UEGlobal.GetUIMan().GetDialog<DlgDailyTask>();
                        if (dlg != null)
                        {
                            dlg.RefreshData(UETaskUIMan.TASK_DATELY_TYPE.Daily);
                        }

                        DlgWeeklyTask dlgMonthly = UEGlobal.GetUIMan().GetDialog<DlgWeeklyTask>();
                        if (dlgMonthly != null)
                        {
                            dlgMonthly.RefreshData(UETaskUIMan.TASK_DATELY_TYPE.Weekly);
                        }

                        DlgMainMenu mainMenuDlg = UEGlobal.GetUIMan().GetDialog<DlgMainMenu>();
                        if (mainMenuDlg != null)
                        {
                            mainMenuDlg.RefreshDailyTaskState();
                        }

                        DlgStrengthPoint strengthDlg = UEGlobal.GetUIMan().GetDialog<DlgStrengthPoint>();
                        if (strengthDlg != null)
                        {
                            strengthDlg.RefreshDailyTaskState();
                        }

                        DlgMidas midasDlg = UEGlobal.GetUIMan().GetDialog<DlgMidas>();
                        if (midasDlg != null)
                        {
                            midasDlg.RefreshDailyTaskState();
                        }

                        DlgBountyTask dlgBounty = UEGlobal.GetUIMan().GetDialog<DlgBountyTask>();
                        if (dlgBounty != null)
                        {
                            dlgBounty.Refresh();
                        }

                        DlgFeederTask feederDlg = UEGlobal.GetUIMan().GetDialog<DlgFeederTask>();
                        if (feederDlg != null)
                        {
                            feederDlg.RefreshData();
                        }

                        DlgDungeonRandom dlgRandom = UEGlobal.GetUIMan().GetDialog<DlgDungeonRandom>();
                        if (dlgRandom != null)
                        {
                            dlgRandom.RefreshTask();
                        }
                    }

                    break;
                }
            #endregion

            // Clears both the finished bit and the group's finish counter for this ID.
            case UETaskDef.ServerNotification.TASK_SVR_NOTIFY_CLEAR_FIN_REC:
                {
                    RemoveFinishedTask(cmd.taskBase.id);
                }
                break;
        }

        // 按要求刷新任务台面板
        if (taskNeedRefresh)
        {
            // Only one cell is refreshed, for the taskID the case set.
            DlgMainTask dlg = UEGlobal.GetUIMan().GetDialog<DlgMainTask>();
            if (dlg != null)
            {
                dlg.RefreshTaskCell(taskID);
            }
        }

        // The welfare dialogs get the notified ID for every reason that reaches here, whether or
        // not the host held the task.
        DlgWelfareTask dlgWelfare = UEGlobal.GetUIMan().GetDialog<DlgWelfareTask>();
        if (dlgWelfare != null)
        {
            dlgWelfare.TaskRefresh(cmd.taskBase.id);
        }
        DlgWelfareTaskSingle dlgWelfareTek = UEGlobal.GetUIMan().GetDialog<DlgWelfareTaskSingle>();
        if (dlgWelfareTek != null)
        {
            dlgWelfareTek.TaskRefresh(cmd.taskBase.id);
        }
    }

    //activeTaskList
    public UETaskDef.ActiveTask GetActiveTaskByID(uint taskID)
    {
        // Returns null when the ID is not held. The trace and state helpers use that as their
        // not-active test.
        return this._activeTaskList.GetActiveTaskByID(taskID);
    }

    public UETaskDef.ActiveTask GetActiveMainTask()
    {
        return this._activeTaskList.GetActiveMainTask();
    }

    public List<UETaskDef.ActiveTask> GetActiveBranchTask()
    {
        return this._activeTaskList.GetActiveBranchTask();
    }

    public UETaskDef.ActiveTask GetActiveRegionTask()
    {
        return this._activeTaskList.GetActiveRegionTask();
    }

    public UETaskDef.ActiveTask GetActiveRegionTask(UETaskDef.ReginShowMode showMode)
    {
        return this._activeTaskList.GetActiveRegionTask(showMode);
    }

    // 追踪中的任务
    public UETaskDef.ActiveTask GetTraceTask()
    {
        // Resolves traceTask to the held task. A traced ID that is no longer held gives null.
        return GetActiveTaskByID(UEGlobal.GetGame().Config.GameSet.traceTask);
    }

    public UETaskDef.ActiveTask GetTraceBranchTask()
    {
        return GetActiveTaskByID(UEGlobal.GetGame().Config.GameSet.traceBranchTask);
    }

    //finishedTaskList
    public void RemoveFinishedTask(uint taskID)
    {
        // Drops the finished bit and, for tasks with a group order ID, the whole group's counter
        // entry. Since counters are keyed by group, every task in that group loses its count.
        this._finishedTaskList.RemoveTask(taskID);
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan != null)
        {
            int groupID = taskMan.GetGroupOrderIDByTaskID(taskID);
            if (groupID >= 0)
            {
                this._finishCntMap.Remove((uint)groupID);
            }
        }
    }

    /// <summary>
    /// Wipes both completion stores. Active tasks and the recent-achievement list are left as they
    /// are.
    /// </summary>
    public void RemoveAllFinishedTask()
    {
        this._finishedTaskList.RemoveAll();
        this._finishCntMap.RemoveAll();
    }

    public UETaskDef.EFinishState GetTaskCompleteState(uint taskID)
    {
        return this._finishedTaskList.GetState(taskID);
    }

    /// <summary>
    /// Counted templates (recFinishCount) are judged by their group's counter. With times above 1
    /// the count must reach times; otherwise it must reach maxFinishCount. For a max of 3, a count
    /// of 2 is not complete, yet IsTaskComplete(id, 2) is true. A missing group or entry means not
    /// complete. Other templates are complete only when the finished list reports
    /// FS_FINISH_SUCCESS.
    /// </summary>
    public bool IsTaskComplete(uint taskID, int times = 1)
    {
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan == null)
        {
            return false;
        }
        UETaskDef.UETask task = taskMan.GetTaskTempByID(taskID);
        if (task == null)
        {
            return false;
        }

        //config
        if (task.recFinishCount)
        {
            int groupID = taskMan.GetGroupOrderIDByTaskID(taskID);
            if (groupID >= 0)
            {
                UETaskDef.TaskFinishCounterEntry entry = this._finishCntMap.Search((uint)groupID);
                if (entry != null)
                {
                    //server data
                    if (times > 1)
                    {
                        return entry.finishCount >= (uint)times;
                    }
                    else
                    {
                        return entry.finishCount >= task.maxFinishCount;
                    }
                }
            }
        }
        else
        {
            return GetTaskCompleteState(taskID) == UETaskDef.EFinishState.FS_FINISH_SUCCESS;
        }

        return false;
    }

    /// <summary>
    /// Same split as IsTaskComplete. Counted templates return their group's raw finishCount, or 0
    /// without an entry or group. Other templates return 1 or 0 from the finished list.
    /// </summary>
    public int GetTaskCompleteCount(uint taskID)
    {
        int count = 0;
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan == null)
        {
            return 0;
        }
        UETaskDef.UETask task = taskMan.GetTaskTempByID(taskID);
        if (task == null)
        {
            return 0;
        }

        //config
        if (task.recFinishCount)
        {
            int groupID = taskMan.GetGroupOrderIDByTaskID(taskID);
            if (groupID >= 0)
            {
                UETaskDef.TaskFinishCounterEntry entry = this._finishCntMap.Search((uint)groupID);
                if (entry != null)
                {
                    count = (int)entry.finishCount;
                    return count;
                }
                else
                {
                    return 0;
                }
            }
        }
        else
        {
            if (GetTaskCompleteState(taskID) == UETaskDef.EFinishState.FS_FINISH_SUCCESS)
            {
                count = 1;
            }
            else
            {
                count = 0;
            }

            return count;
        }

        return count;
    }


    /// <summary>
    /// Progress fraction. Counted templates divide finishCount by maxFinishCount, so 2 of 4 gives
    /// 0.5, and the result is not capped at 1. A missing entry or group gives 0. Other templates
    /// give 1 or 0 from the finished list.
    /// </summary>
    public float GetTaskCompleteValue(uint taskID)
    {
        float value = 0.0f;
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan == null)
        {
            return 0.0f;
        }
        UETaskDef.UETask task = taskMan.GetTaskTempByID(taskID);
        if (task == null)
        {
            return 0.0f;
        }

        //config
        if (task.recFinishCount)
        {
            int groupID = taskMan.GetGroupOrderIDByTaskID(taskID);
            if (groupID >= 0)
            {
                UETaskDef.TaskFinishCounterEntry entry = this._finishCntMap.Search((uint)groupID);
                if (entry != null)
                {
                    return (float)entry.finishCount / (float)task.maxFinishCount;
                }
                else
                {
                    return 0.0f;
                }
            }
        }
        else
        {
            if (GetTaskCompleteState(taskID) == UETaskDef.EFinishState.FS_FINISH_SUCCESS)
            {
                value = 1.0f;
            }
            else
            {
                value = 0.0f;
            }

            return value;
        }

        return value;
    }

    /// <summary>
    /// Builds a count/max label. For counted templates the count is capped at the max, so 5
    /// finishes against a max of 3 shows 3/3, and no counter entry shows 0/3. A counted template
    /// with no group order ID returns an empty string. Other templates show 1/1 or 0/1.
    /// </summary>
    public string GetTaskCompleteDes(uint taskID)
    {
        string des = string.Empty;
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan == null)
        {
            return des;
        }
        UETaskDef.UETask task = taskMan.GetTaskTempByID(taskID);
        if (task == null)
        {
            return des;
        }

        //config
        if (task.recFinishCount)
        {
            int groupID = taskMan.GetGroupOrderIDByTaskID(taskID);
            if (groupID >= 0)
            {
                UETaskDef.TaskFinishCounterEntry entry = this._finishCntMap.Search((uint)groupID);
                if (entry != null)
                {
                    if (entry.finishCount >= task.maxFinishCount)
                    {
                        return string.Format("{0}/{1}", task.maxFinishCount, task.maxFinishCount);
                    }
                    else
                    {
                        return string.Format("{0}/{1}", entry.finishCount, task.maxFinishCount);
                    }
                }
                else
                {
                    return string.Format("0/{0}", task.maxFinishCount);
                }
            }
        }
        else
        {
            if (GetTaskCompleteState(taskID) == UETaskDef.EFinishState.FS_FINISH_SUCCESS)
            {
                des = "1/1";
            }
            else
            {
                des = "0/1";
            }

            return des;
        }

        return des;
    }

    /// <summary>
    /// An achievement is claimable while it sits in the award set, which completions and snapshots
    /// fill. Any other task is claimable while it is held with TS_SUCCESS set, so once COMPLETE
    /// removes it this returns false.
    /// </summary>
    public bool CanGetTaskAward(uint taskID)
    {
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan == null)
        {
            return false;
        }
        UETaskDef.UETask task = taskMan.GetTaskTempByID(taskID);
        if (task == null)
        {
            return false;
        }

        //config
        if (task.IsAchievement())
        {
            return this._activeTaskList.CanGetAchievementAward(taskID);
        }
        else
        {
            UETaskDef.ActiveTask activeTask = GetActiveTaskByID(taskID);
            if (activeTask == null || activeTask.taskTemp == null)
            {
                return false;
            }
            return activeTask.DoesTaskHasState(UETaskDef.ActiveTask.StateFlag.TS_SUCCESS);
        }
    }

    //bountyFinished
    public UETaskDef.BountyFinishState GetBountyFinishState(uint taskID)
    {
        return this._activeTaskList.GetBountyFinishState(taskID);
    }

    /// <summary>
    /// Writes a complete/total label for daily tasks into result, and leaves result unchanged when
    /// a data source or manager is missing. Each config row is a chain of IDs. While walking a row,
    /// every ID with a successful finished bit adds one to complete, and the first held ID becomes
    /// the shown task. The shown task counts as complete if its award is claimable and as
    /// incomplete otherwise, but only when type is ALL or matches its task_type.
    /// </summary>
    public void GetDailyTaskCompleteResult(ref string result, UETaskUIMan.TASK_DATELY_TYPE type = UETaskUIMan.TASK_DATELY_TYPE.ALL)
    {
        Dictionary<int, UIDataBase> taskDailyNode = UEGlobal.GetUIDataMan().GetDataDic(UIDataType.DailyTask, 0);
        List<UIDataDailyTaskConf> confList = UIDataUtil.GetLstDailyTaskConf();
        int complete = 0;
        int incomplete = 0;

        // State is read through the global host task object rather than this instance's fields,
        // except for CanGetTaskAward.
        UEHostTask host = UEGlobal.GetHostTaskMan();
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (host == null || taskMan == null || taskDailyNode == null || confList == null)
        {
            return;
        }

        for (int i = 0; i < confList.Count; ++i)
        {
            // idList is split on commas, and pieces that fail to parse are skipped.
            string[] taskList = confList[i].idList.Split(',');
            if (taskList == null)
            {
                continue;
            }

            UIDataDailyTask curShowTask = null;

            for (int j = 0; j < taskList.Length; ++j)
            {
                int taskID = 0;
                if (int.TryParse(taskList[j], out taskID))
                {
                    UIDataBase data = null;
                    if (taskDailyNode.TryGetValue(taskID, out data) && data != null)
                    {
                        UIDataDailyTask dailyTaskData = data as UIDataDailyTask;
                        if (dailyTaskData != null)
                        {
                            // Finished IDs up to and including the held one add to complete
                            // whatever type was asked for, because the type filter applies only to
                            // the shown task below. Example: for row "11,12,13" with 11 finished
                            // and 12 held but not claimable, ALL gives 1/2.
                            if (host.GetTaskCompleteState((uint)dailyTaskData.taskID) == UETaskDef.EFinishState.FS_FINISH_SUCCESS)
                            {
                                ++complete;
                            }

                            UETaskDef.ActiveTask activeTaskData = host.GetActiveTaskByID((uint)dailyTaskData.taskID);
                            if (activeTaskData != null)
                            {
                                // The first held task in the chain is the one shown and counted;
                                // IDs after it are not visited.
                                curShowTask = dailyTaskData;
                                break;
                            }
                        }
                    }
                }
            }

            if (curShowTask != null)
            {
                if (CanGetTaskAward((uint)curShowTask.taskID))
                {
                    if (type == UETaskUIMan.TASK_DATELY_TYPE.ALL)
                    {
                        ++complete;
                    }
                    else if (curShowTask.task_type == (int)type)
                    {
                        ++complete;
                    }
                }
                else
                {
                    if (type == UETaskUIMan.TASK_DATELY_TYPE.ALL)
                    {
                        ++incomplete;
                    }
                    else if (curShowTask.task_type == (int)type)
                    {
                        ++incomplete;
                    }
                }
            }
        }

        // The total is complete plus incomplete, so with no shown tasks and no finished IDs the
        // result is 0/0.
        result = complete.ToString() + "/" + (complete + incomplete).ToString();
    }

    // check the status of the task
    public bool CheckCanReceiveTaskMannually(uint taskID, bool autoNotify = false, bool clientTrig = true)
    {
        // Checks on the client, in order: the task is not already held, its repeat interval has
        // passed, it may be taken again, and every deliver condition holds. The first failure sets
        // errorCode and skips all later checks, and with autoNotify that error is shown.
        // clientTrig limits success to templates marked clientTrigManually, which is what
        // GetTaskState's default call gets. A missing manager, template or host player returns
        // false without any notice.
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan == null)
        {
            return false;
        }

        UETaskDef.UETask task = taskMan.GetTaskTempByID(taskID);
        if (task == null)
        {
            return false;
        }

        if (clientTrig && !task.clientTrigManually)
        {
            return false;
        }
        UEHostPlayer player = UEGlobal.GetHostPlayer();

        if (player == null)
        {
            return false;
        }

        // if task was deliveried, return false
        bool bRet = true;
        // errorCode stays TASK_ERR_NONE on success. Because later checks are skipped after a
        // failure, only the first failure assigns a code.
        UETaskDef.TaskErrorCode errorCode = UETaskDef.TaskErrorCode.TASK_ERR_NONE;
        if (bRet)
        {
            // A task that is already held cannot be received again.
            UETaskDef.ActiveTask activeTask = this.GetActiveTaskByID(taskID);
            if (activeTask != null)
            {
                bRet = false;
                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_SAME_TASK;
            }
        }

        // check time interval
        if (bRet)
        {
            // The interval counts from the group's last completion, in server time. A task
            // completed at 1000 with an interval of 3600 fails a check at 2000, since 2000 < 4600.
            // A negative group order ID becomes a very large uint key when cast.
            UETaskDef.TaskFinishCounterEntry entry = this._finishCntMap.Search((uint)taskMan.GetGroupOrderIDByTaskID(task.taskId));
            if (entry != null)
            {
                SyraTix game = UEGlobal.GetGame();
                if (game == null)
                {
                    bRet = false;
                }
                else if ((uint)game.GetServGMTTime() < entry.timeStampComplete + task.timeInterval)
                {
                    bRet = false;
                }
            }
            if (!bRet)
            {
                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_WRONG_TIME;
            }
        }

        //finished and can't redo
        if (bRet)
        {
            // A non-redoable task fails once it is complete. A redoable counted task fails only
            // after maxFinishCount completions, and a max of 0 means no limit.
            if (!task.canRedo)
            {
                if (this.IsTaskComplete(task.taskId, 1))
                {
                    bRet = false;
                    errorCode = UETaskDef.TaskErrorCode.TASK_ERR_CANT_REDO;
                }
            }
            else if (task.recFinishCount && task.maxFinishCount > 0)
            {
                if (this.IsTaskComplete(task.taskId, (int)task.maxFinishCount))
                {
                    bRet = false;
                    errorCode = UETaskDef.TaskErrorCode.TASK_ERR_CANT_REDO;
                }
            }
        }

        //task deliver conditions
        if (bRet)
        {
            // Conditions are checked in template order, and the loop stops at the first failure.
            // Several types are not evaluated on the client: enumTCTilte, enumTCBattleScore,
            // enumTCRepu, enumTCPKValue, enumTCKeyValue and enumTCCard fail only when their
            // parameter is missing and pass otherwise.
            for (int i = 0; i < task.taskDeliverConds.Count; i++)
            {
                if (!bRet)
                {
                    break;
                }

                UETaskDef.UETask.TaskCond cond = task.taskDeliverConds[i];
                switch (cond.deliverCondType)
                {
                    case UETaskDef.ETaskCondition.enumTCLevel:
                        {
                            // premLvMin always applies, while a premLvMax of 0 or less means no
                            // upper bound. Level 30 passes against 20 and 0 but fails against 20
                            // and 25.
                            if (cond.lvParam == null || player.Level < cond.lvParam.premLvMin
                                || (cond.lvParam.premLvMax > 0 && player.Level > cond.lvParam.premLvMax))
                            {
                                bRet = false;
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_LEVEL;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCFight:
                        {
                            // Both fight bounds apply inclusively. Unlike the level check, a bound
                            // of zero does not mean open.
                            if (cond.fightParam == null || (player.FightPower < cond.fightParam.premFightMin || player.FightPower > cond.fightParam.premFightMax))
                            {
                                bRet = false;
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_FIGHT;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCTilte:
                        {
                            if (cond.titleParam == null)
                            {
                                // player condition tape not support
                                bRet = false;
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_TITLE;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCVital:
                        {
                            if (cond.vitalParam == null || UEGlobal.GetHostTreasure() == null || UEGlobal.GetHostTreasure().CurVital < cond.vitalParam.premVital)
                            {
                                bRet = false;
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_VITAL;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCBattleScore:
                        {
                            if (cond.battleScoreParam == null)
                            {
                                // player condition tape not support
                                bRet = false;
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_BATTLE_SCORE;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCRepu:
                        {
                            if (cond.repuParam == null)
                            {
                                // player condition tape not support
                                bRet = false;
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_REPU;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCTask:
                        {
                            // Each premise names a required state. State 0 counts if the task is
                            // complete once, 1 if its finished-list state equals 0, and 2 if it is
                            // currently held. premTaskCond true needs all premises met, false
                            // needs at least one: with 3 premises and 2 met, the first fails and
                            // the second passes. Finish counts, skills, buffs and items below use
                            // the same all-or-any rule, and a premise count of 0 passes.
                            if (cond.taskParam == null)
                            {
                                bRet = false;
                            }
                            else if (cond.taskParam.premTaskNum > 0)
                            {
                                int metPremNum = 0;
                                for (int j = 0; j < cond.taskParam.premTaskNum; j++)
                                {
                                    UETaskDef.UETask.TaskProcessInfo premTask = cond.taskParam.premTasks[j];
                                    switch (premTask.state)
                                    {
                                        case 0:// task complete
                                            {
                                                if (this.IsTaskComplete(premTask.taskId, 1))
                                                {
                                                    metPremNum++;
                                                }
                                            }
                                            break;
                                        case 1:// task accept
                                            {
                                                if (this.GetTaskCompleteState(premTask.taskId) == 0)
                                                {
                                                    metPremNum++;
                                                }
                                            }
                                            break;
                                        case 2:// task doing
                                            {
                                                if (this.GetActiveTaskByID(premTask.taskId) != null)
                                                {
                                                    metPremNum++;
                                                }
                                            }
                                            break;
                                    }
                                }
                                if ((cond.taskParam.premTaskCond && metPremNum != cond.taskParam.premTaskNum)
                                    || (!cond.taskParam.premTaskCond && metPremNum == 0))
                                {
                                    bRet = false;
                                }
                            }

                            if (!bRet)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_PREV_TASK;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCFinishTaskCount:
                        {
                            if (cond.finishTaskParam == null)
                            {
                                bRet = false;
                            }
                            else if (cond.finishTaskParam.premFinishTaskNum > 0)
                            {
                                int metPremNum = 0;
                                for (int j = 0; j < cond.finishTaskParam.premFinishTaskNum; j++)
                                {
                                    UETaskDef.UETask.FinishTaskCountInfo premTask = cond.finishTaskParam.premFinishTasks[j];

                                    // Each premise task must have been completed at least count
                                    // times, judged by IsTaskComplete. A count of 1 falls back to
                                    // maxFinishCount for counted tasks.
                                    if (this.IsTaskComplete(premTask.taskId, (int)premTask.count))
                                    {
                                        metPremNum++;
                                    }
                                }
                                if ((cond.finishTaskParam.premFinishTaskCond && metPremNum != cond.finishTaskParam.premFinishTaskNum)
                                    || (!cond.finishTaskParam.premFinishTaskCond && metPremNum == 0))
                                {
                                    bRet = false;
                                }
                            }

                            if (!bRet)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_FINISH_COUNT;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCCls:
                        {
                            if (cond.clsParam == null)
                            {
                                bRet = false;
                            }
                            else if (cond.clsParam.premProfNum > 0)
                            {
                                // Passes if any listed profession equals the player's. bRet ends
                                // true on a match and false if the loop ends without one, and an
                                // empty list passes.
                                for (int j = 0; j < cond.clsParam.premProfNum; j++)
                                {
                                    if ((int)cond.clsParam.premProf[j] == player.Profession)
                                    {
                                        bRet = true;
                                        break;
                                    }
                                    else
                                    {
                                        bRet = false;
                                    }
                                }
                            }

                            if (!bRet)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_PROF;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCPKValue:
                        {
                            if (cond.pkValueParam == null)
                            {
                                // player condition tape not support
                                bRet = false;
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_PK_VALUE;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCSkill:
                        {
                            // A skill counts as met when the host has it at a base level of at
                            // least skillLv.
                            if (cond.skillParam == null || UEGlobal.GetHostUserSkill() == null)
                            {
                                bRet = false;
                            }
                            else if (cond.skillParam.premSkillNum > 0)
                            {
                                UEHostUserSkill userSkill =UEGlobal.GetHostUserSkill();
                                if (userSkill != null)
                                {
                                    int metPremNum = 0;
                                    for (int j = 0; j < cond.skillParam.premSkillNum; j++)
                                    {
                                        UESkill skill = userSkill.GetSkill((int)(cond.skillParam.premSkills[j].skillId));
                                        if (skill != null && skill.GetBaseLevel() >= (int)cond.skillParam.premSkills[j].skillLv)
                                        {
                                            metPremNum++;
                                        }
                                    }

                                    if ((cond.skillParam.premSkillCond && metPremNum != cond.skillParam.premSkillNum)
                                        || (!cond.skillParam.premSkillCond && metPremNum == 0))
                                    {
                                        bRet = false;
                                    }
                                }
                            }

                            if (!bRet)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_SKILL;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCBuff:
                        {
                            if (cond.buffParam == null)
                            {
                                bRet = false;
                            }
                            else if (cond.buffParam.premBuffNum > 0)
                            {
                                int met = 0;
                                for (int j = 0; j < cond.buffParam.premBuffNum; j++)
                                {
                                    UETaskDef.UETask.PremBuffInfo buffInfo = cond.buffParam.premBuffs[j];
                                    BuffInfo playerBis = player.GetBuffInfo(buffInfo.buffId);
                                    // premExistMeet selects the test: the buff must be present
                                    // with a level of at least minBuffStack, or it must be absent.
                                    if (buffInfo.premExistMeet)
                                    {
                                        if (playerBis != null && playerBis.level >= buffInfo.minBuffStack)
                                        {
                                            met++;
                                        }
                                    }
                                    else
                                    {
                                        // not exist
                                        if (playerBis == null)
                                        {
                                            met++;
                                        }
                                    }
                                }

                                if ((cond.buffParam.premBuffCond && met != cond.buffParam.premBuffNum)
                                    || (!cond.buffParam.premBuffCond && met == 0))
                                {
                                    bRet = false;
                                }
                             }

                            if (!bRet)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_BUFF;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCAchievementPoint:
                        {
                            // 成就点数
                            if (cond.achievementParam == null 
                                || cond.achievementParam.achievementPoint > player.Achievement)
                            {
                                // Fails when the required achievement points exceed the player's,
                                // so equal points pass.
                                bRet = false;
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_ACHIEVEMENT_POINT;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCItem:
                        {
                            if (cond.itemParam == null)
                            {
                                bRet = false;
                            }
                            else if (cond.itemParam.premItemNum > 0)
                            {
                                UEHostPackSet packset = UEGlobal.GetHostPackSet();
                                if (packset != null)
                                {
                                    int met = 0;
                                    for (int j = 0; j < cond.itemParam.premItemNum; j++)
                                    {
                                        UETaskDef.UETask.PremItemInfo item = cond.itemParam.premItems[j];
                                        // Each listed item must reach itemNum, as counted by
                                        // GetItemNum with its second argument true.
                                        int itemNum = packset.GetItemNum(item.itemTemplID, true);
                                        if (itemNum >= item.itemNum)
                                        {
                                            met++;
                                        }
                                    }

                                    if ((cond.itemParam.premItemCond && met != cond.itemParam.premItemNum)
                                        || (!cond.itemParam.premItemCond && met == 0))
                                    {
                                        bRet = false;
                                    }
                                }
                            }

                            if (!bRet)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_ITEM;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCOpenTime:
                        {
                            if (cond.openTimeParam == null)
                            {
                                bRet = false;
                            }
                            else
                            {
                                int leftMake = -1;
                                // IsInOpenTime alone decides this condition.
                                bRet = cond.openTimeParam.IsInOpenTime(ref leftMake);
                            }

                            if (!bRet)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_WRONG_TIME;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCOpenRegion:
                        {
                            if (cond.worldParam == null || UEGlobal.GetCurWorld() == null)
                            {
                                bRet = false;
                            }
                            else if (cond.worldParam.regionNum > 0)
                            {
                                // first touch world model no pathfinding component,  before get world
                                UEWorld world = UEGlobal.GetCurWorld();
                                if (world != null)
                                {
                                    // Passes as soon as the current world reports the player in
                                    // any listed region. A region count of 0 passes.
                                    for (int j = 0; j < cond.worldParam.regionNum; j++)
                                    {
                                        if (world.IsInRegion(cond.worldParam.regionIDS[j]))
                                        {
                                            bRet = true;
                                        }
                                        else
                                        {
                                            bRet = false;
                                        }

                                        if (bRet)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }

                            if (!bRet)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_REGION;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCOpenZone:
                        {
                            if (cond.zoneParam == null || UEGlobal.GetCurWorld() == null)
                            {
                                bRet = false;
                            }
                            else 
                            {
                                // first touch world model no pathfinding component,  before get world
                                UEWorld world = UEGlobal.GetCurWorld();
                                if (world != null)
                                {
                                    if (world.InstanceID == cond.zoneParam.zone.mapID)
                                    {
                                        // Passes only on the zone's map instance and within its
                                        // radius. SqrMagnitudeH of the offset is compared with the
                                        // squared radius, which avoids a square root. With radius
                                        // 5, a squared distance of 25 passes and 26 fails.
                                        if (BelraVex.UEMathUtil.SqrMagnitudeH(player.GetPos() - cond.zoneParam.zone.pos.pos)
                                            > cond.zoneParam.zone.radius * cond.zoneParam.zone.radius)
                                        {
                                            bRet = false;
                                        }
                                    }
                                    else
                                    {
                                        bRet = false;
                                    }
                                }
                            }

                            if (!bRet)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_ZONE;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCKeyValue:
                        {
                            if (cond.sceneParam == null)
                            {
                                // player condition tape not support
                                bRet = false;
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_GLOBAL_KEYVAL;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCCard:
                        {
                            // Player task card not support
                            if (cond.cardParam == null)
                            {
                                bRet = false;
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_CARD;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCLeagueMember:
                        {
                            if (cond.leagueMemberParam == null)
                            {
                                bRet = false;
                            }
                            else
                            {
                                // Members need a league and a caste of at least leagueCaste, and
                                // also league map ownership when checkLeagueOwnMap is set.
                                // Non-members must have league ID 0.
                                if (cond.leagueMemberParam.isLeagueMember)
                                {
                                    // 成员
                                    if (player.GetLeagueID() == 0 || (int)player.LeagueCaste < cond.leagueMemberParam.leagueCaste)
                                    {
                                        bRet = false;
                                    }

                                    if (bRet && cond.leagueMemberParam.checkLeagueOwnMap && !UEGlobal.DoLeagueOwnMap(player.GetLeagueID()))
                                    {
                                        bRet = false;
                                    }
                                }
                                else
                                {
                                    // 非联盟成员
                                    if (player.GetLeagueID() != 0)
                                    {
                                        bRet = false;
                                    }
                                }

                                if (!bRet)
                                {
                                    errorCode = UETaskDef.TaskErrorCode.TASK_ERR_LEAGUE_MEMBER;
                                }
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCMoney:
                        {
                            if (cond.moneyParam == null)
                            {
                                bRet = false;
                            }
                            else
                            {
                                UEHostUser user = UEGlobal.GetHostUser();
                                if (user != null && user.HostTreasure != null)
                                {
                                    // CheckMoney decides the result when the host user and its
                                    // treasure both exist.
                                    bRet = user.HostTreasure.CheckMoney(cond.moneyParam.money);
                                }
                            }

                            if (!bRet)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_MONEY;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCCash:
                        {
                            if (cond.cashParam == null)
                            {
                                bRet = false;
                            }
                            else
                            {
                                UEHostUser user = UEGlobal.GetHostUser();
                                if (user != null && user.HostTreasure != null)
                                {
                                    long v = 0;
                                    bRet = user.HostTreasure.CheckCash((int)cond.cashParam.cash, ref v);
                                }
                            }

                            if (!bRet)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_CASH;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCGender:
                        {
                            if (cond.genderParam == null)
                            {
                                bRet = false;
                            }
                            else
                            {
                                // Requires an exact gender match.
                                bRet = player.Gender == cond.genderParam.gender;
                            }

                            if (!bRet)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_GENDER;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCBindState:
                        {
                            if (cond.bindParam == null)
                            {
                                bRet = false;
                            }
                            else
                            {
                                // 0 accepts either bound side, 1 only BIND_HUG and 2 only
                                // BIND_HUGGED. Any other value leaves bRet unchanged, and bRet is
                                // true on entry here.
                                switch(cond.bindParam.bindState)
                                {
                                    case 0: // either way
                                        {
                                            if (player.BindMode == UEPlayerDef.BIND_MODE.BIND_HUG
                                            || player.BindMode == UEPlayerDef.BIND_MODE.BIND_HUGGED)
                                            {
                                                bRet = true;
                                            }
                                            else
                                            {
                                                bRet = false;
                                            }
                                        }
                                        break;
                                    case 1:// target HUG
                                        {
                                            if (player.BindMode == UEPlayerDef.BIND_MODE.BIND_HUG)
                                            {
                                                bRet = true;
                                            }
                                            else
                                            {
                                                bRet = false;
                                            }
                                        }
                                        break;
                                    case 2://target HUGGED
                                        {
                                            if (player.BindMode == UEPlayerDef.BIND_MODE.BIND_HUGGED)
                                            {
                                                bRet = true;
                                            }
                                            else
                                            {
                                                bRet = false;
                                            }
                                        }
                                        break;
                                }
                            }

                            if (!bRet)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_BIND_STATE;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCVIPLevel:
                        {
                            UEHostUser user = UEGlobal.GetHostUser();
                            if (cond.vipParam == null || user == null || user.VipInfo == null)
                            {
                                bRet = false;
                            }
                            else
                            {
                                // 此处客户端数据可能不同步                               
                                bRet = user.VipInfo.VipLevel >= cond.vipParam.vipLevel;
                            }

                            if (!bRet)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_GENDER;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCMarry:
                        {
                            // Passes only when the player's marriage state, cast to int, equals
                            // marryStatus.
                            if (cond.marryParam != null && (int)player.MarriageState == cond.marryParam.marryStatus)
                            {
                                bRet = true;
                            }
                            else
                            {
                                bRet = false;
                            }

                            if (!bRet)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_MARRY_STATUS;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCIntimacy:
                        {
                            UEHostMarry hostMarry = UEGlobal.GetHostMerry();
                            if (cond.intimacyParam != null && hostMarry != null)
                            {
                                int curRepuValue = hostMarry.GetCurMarryRepu();
                                // A bound of 0 or less is open. Min 100 with max 0 accepts 150,
                                // min 0 with max 50 rejects 80, and with both bounds open any
                                // value passes.
                                if (cond.intimacyParam.intimacyMin > 0 && cond.intimacyParam.intimacyMax > 0)
                                {
                                    bRet = curRepuValue >= cond.intimacyParam.intimacyMin && curRepuValue <= cond.intimacyParam.intimacyMax;
                                }
                                else if (cond.intimacyParam.intimacyMin > 0 && cond.intimacyParam.intimacyMax <= 0)
                                {
                                    bRet = curRepuValue >= cond.intimacyParam.intimacyMin;
                                }
                                else if (cond.intimacyParam.intimacyMin <= 0 && cond.intimacyParam.intimacyMax > 0)
                                {
                                    bRet = curRepuValue <= cond.intimacyParam.intimacyMax;
                                }
                                else
                                {
                                    bRet = true;
                                }
                            }
                            else
                            {
                                bRet = false;
                            }

                            if (!bRet)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_INTIMACY;
                            }
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCFaction:
                        {
                            UECampBattleMan campBattleMan = UEGlobal.GetCampBattleMan();
                            // The host camp comes from a static call; campBattleMan is only
                            // checked for null.
                            if (cond.factionParam != null && campBattleMan != null && cond.factionParam.faction == (int)UECampBattleMan.GetHostPlayerCamp())
                            {
                                bRet = true;
                            }
                            else
                            {
                                bRet = false;
                            }

                            if (!bRet)
                            {
                                errorCode = UETaskDef.TaskErrorCode.TASK_ERR_FACTION;
                            }
                        }
                        break;
                    // enumTCLua has no client check and always passes.
                    case UETaskDef.ETaskCondition.enumTCLua:
                        {
                      
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCCreateDays:
                        {
                            // 开服天数
							if(cond.createTimeParam != null)
							{
								// Counts days from a reference date chosen by CreateType (server
								// open, role creation, enumMergeServer or return time) up to
								// server now. Any other type keeps a default DateTime.
								DateTime curTime;
                                curTime = new DateTime();
								if(cond.createTimeParam.CreateType == UETaskDef.CreateTMType.enumOpenServer)
								{
									curTime = UEWelfareUtil.GetServerOpenDateTime();
								}
                                else if(cond.createTimeParam.CreateType == UETaskDef.CreateTMType.enumRoleCreate)
								{
									curTime = UEWelfareUtil.GetRoleCreateDateTime();
								}
								else if(cond.createTimeParam.CreateType == UETaskDef.CreateTMType.enumMergeServer)
								{
									curTime = UEWelfareUtil.GetServerMerageDateTime();
								}
                                else if (cond.createTimeParam.CreateType == UETaskDef.CreateTMType.enumReturn)
                                {
                                    curTime = UEGlobal.GetHostReturnTime();
                                }

								DateTime now = UETimeUtil.GetServDateTime ();
								// The window is half-open once both ends are shifted down by one.
								// CreateDay 1 and EndDay 8 accept intervals 0 through 6.
								int createday = UETimeUtil.GetIntervalDay (curTime, now,true);
								if(createday >= (cond.createTimeParam.CreateDay - 1)
									&& createday < (cond.createTimeParam.EndDay - 1))
								{
									
								}
								else
								{
									bRet = false;
								}
							}
							else
							{
								bRet = false;
							}
                        }
                        break;
                    case UETaskDef.ETaskCondition.enumTCOnlyCash:
                        {
                            if (cond.cashNumParam != null)
                            {
                                // autoNotify is passed on to CheckCash. A missing cashNumParam
                                // leaves the condition passing.
                                int neddyuanbao = cond.cashNumParam.currentCash;
                                UEHostTreasure hostTreasure = UEGlobal.GetHostTreasure();
                                if (hostTreasure != null)
                                {
                                    long yuanbao = 0;
                                    if (hostTreasure.CheckCash(neddyuanbao, ref yuanbao, false, autoNotify))
                                    {
                                        
                                    }
                                    else
                                        bRet = false;
                                }
                                else
                                    bRet = false;
                            }
                        }
                        break;
                }
            }
        }

        // Only the code of the first failing check is shown.
        if (!bRet && autoNotify)
        {
            NotifyTaskError(errorCode);
        }

        return bRet;
    }

    /// <summary>
    /// The enum name is used as the string key, so each TaskErrorCode needs a localized entry with
    /// the same name.
    /// </summary>
    public void NotifyTaskError(UETaskDef.TaskErrorCode errorCode)
    {
        UEGlobal.ShowNotify(UEGlobal.GetString(errorCode.ToString()), DlgTipMan.MessageType.ERROR);
    }

    public int GetTaskCountWithSameType(UETaskDef.TaskType type)
    {
        if (_activeTaskList != null)
        {
            return _activeTaskList.GetTaskCountWithSameType(type);
        }
        return 0;
    }

    /// <summary>
    /// Flattens every parseable ID from every daily config row into its daily task record, in row
    /// and ID order. IDs missing from the daily table are skipped, and duplicates across rows are
    /// kept. Returns null, not an empty list, when a source or manager is missing.
    /// </summary>
    public List<UIDataDailyTask> GetDailyTaskData()
    {
        Dictionary<int, UIDataBase> taskDailyNode = UEGlobal.GetUIDataMan().GetDataDic(UIDataType.DailyTask, 0);
        List<UIDataDailyTaskConf> confList = UIDataUtil.GetLstDailyTaskConf();

        UEHostTask host = UEGlobal.GetHostTaskMan();
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (host == null || taskMan == null || taskDailyNode == null || confList == null)
        {
            return null;
        }

        List<UIDataDailyTask> retLst = new List<UIDataDailyTask>();
        for (int i = 0; i < confList.Count; ++i)
        {
            string[] taskList = confList[i].idList.Split(',');
            if (taskList == null)
            {
                continue;
            }

            for (int j = 0; j < taskList.Length; ++j)
            {
                int taskID = 0;
                if (int.TryParse(taskList[j], out taskID))
                {
                    UIDataBase data = null;
                    if (taskDailyNode.TryGetValue(taskID, out data) && data != null)
                    {
                        UIDataDailyTask dailyTaskData = data as UIDataDailyTask;
                        if (dailyTaskData != null)
                        {
                            retLst.Add(dailyTaskData);
                        }
                    }
                }
            }
        }

        return retLst;
    }

    public List<uint> GetAwardAchievementList()
    {
        if (this._activeTaskList == null)
        {
            return null;
        }
        return this._activeTaskList.GetAwardAchievementList();
    }

    /// <summary>
    /// Classifies a task for the UI by testing in this order. A task that is not held is Completed
    /// or NotCompleted when it cannot be received, and Acceptable when it can. A held task is
    /// CanGetPrize with TS_FINISHED, NoTracing with a hidden template, Tracing when traced, and
    /// otherwise CanTracing. CheckCanReceiveTaskMannually runs with its defaults, so a task without
    /// clientTrigManually is never Acceptable, and it can run up to three times per call.
    /// </summary>
    public TaskState GetTaskState(uint mTaskID)
    {
        // 任务状态表
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan == null)
        {
            return TaskState.Invalid;
        }

        UETaskDef.UETask task = taskMan.GetTaskTempByID(mTaskID);
        if (task == null)
        {
            return TaskState.Invalid;
        }

        UETaskDef.ActiveTask actTask = GetActiveTaskByID(mTaskID);
        if (actTask == null && !CheckCanReceiveTaskMannually(mTaskID) && IsTaskComplete(mTaskID))
        {
            return TaskState.NotOnSelf_Unacceptable_Completed;
        }

        if (actTask == null && !CheckCanReceiveTaskMannually(mTaskID) && !IsTaskComplete(mTaskID))
        {
            return TaskState.NotOnSelf_Unacceptable_NotCompleted;
        }

        if (actTask == null && CheckCanReceiveTaskMannually(mTaskID))
        {
            return TaskState.NotSelf_Acceptable;
        }

        if (actTask != null && actTask.DoesTaskHasState(UETaskDef.ActiveTask.StateFlag.TS_FINISHED))
        {
            return TaskState.OnSelf_CanGetPrize;
        }

        if (actTask != null && !actTask.DoesTaskHasState(UETaskDef.ActiveTask.StateFlag.TS_FINISHED)
            && actTask.taskTemp.canBeShown == false)
        {
            return TaskState.OnSelf_CannotGetPrize_NoTracing;
        }

        if (actTask != null && !actTask.DoesTaskHasState(UETaskDef.ActiveTask.StateFlag.TS_FINISHED)
            && mTaskID == GetTraceTaskID())
        {
            return TaskState.OnSelf_CannotGetPrize_Tracing;
        }

        if (actTask != null && !actTask.DoesTaskHasState(UETaskDef.ActiveTask.StateFlag.TS_FINISHED)
            && mTaskID != GetTraceTaskID())
        {
            return TaskState.OnSelf_CannotGetPrize_CanTracing;
        }

        return TaskState.Invalid;
    }

    /// <summary>
    /// Throttled by mCounter. Each time IncCounter reports the period has passed, the counter
    /// resets and the first cell of the main task list sets mShowMainTaskId, or 0 when the dialog,
    /// list or cell is missing. The marker is then moved or hidden.
    /// </summary>
    public void Tick(uint  delTime)
    {
		if (this.mCounter!=null && this.mCounter.IncCounter (delTime)) 
		{
			this.mCounter.Reset (false);
			DlgMainTask dlg = UEGlobal.GetUIMan ().GetDialog<DlgMainTask> ();
			if (dlg != null && dlg._taskListUI != null) 
			{
				// Only cell 0 is read.
				DlgMainTaskCell cell = dlg._taskListUI.GetCell (0) as DlgMainTaskCell;
				if (cell != null) 
				{
					mShowMainTaskId = cell._taskID;
				} 
				else 
				{
					mShowMainTaskId = 0;
				}
			} 
			else 
			{
				mShowMainTaskId = 0;
			}

			this.UpdateTaskSign ();
		}
    }

	/// <summary>
	/// Acts on GetTaskState. An acceptable task is checked again with notices on and, if it passes,
	/// requested from the server. A held task that can be traced takes the bounty trace slot,
	/// starts the help operation and closes all panels. Returns false only when there is no host
	/// task object or the repeat check fails; every other state returns true.
	/// </summary>
	public static bool TrackTask(uint taskID)
	{
        UEHostTask mTask = UEGlobal.GetHostTaskMan();
        if (mTask == null)
        {
            return false;
        }

		var state = mTask.GetTaskState (taskID);
        if (state == UEHostTask.TaskState.NotSelf_Acceptable)
        {
            if (mTask == null)
            {
                return false;
            }

			if (!mTask.CheckCanReceiveTaskMannually (taskID, true))
            {
                return false;
            }
            // The active list changes only when the server's NEW notification comes back for this
            // request.
            UEC2SCmd.UEGSC2STaskNotify(UETaskDef.ECliNotif.enumCliNotifyReqTask, taskID);
        }
		else if (state == UEHostTask.TaskState.OnSelf_CannotGetPrize_CanTracing)
		{
			// Any held task that can be traced goes into the traceTask slot, whatever its type,
			// provided its template is shown and it is not a fake bounty.
			mTask.SetTraceBountyTask (taskID);

			// robot task
			UETaskUtil.HandleTaskHelpOperation(taskID, false);

			DlgPanel.CloseAll();
		}

		return true;
	}
	
	/// <summary>
	/// Builds the task_id cache on the first call. If the config is missing, the cache stays empty
	/// and is not rebuilt, so later calls return false. For duplicate task_id entries the last one
	/// wins. Fills taskInfo and returns true when taskId is cached; otherwise taskInfo is left
	/// untouched.
	/// </summary>
	public bool GetWeekTaskWipeOutInfo(uint taskId, ref WIPEOUT_WEEK_TASK_CONFIG.TASK_INFO taskInfo)
	{
		if(mWipeOutWeekTaksDic == null)
		{
			mWipeOutWeekTaksDic = new Dictionary<uint, WIPEOUT_WEEK_TASK_CONFIG.TASK_INFO>();
			WIPEOUT_WEEK_TASK_CONFIG config = UEDataUtil.GetWipeoutWeekTaskConfig();
			if(config != null)
			{
				for(int i=0; i< config.taskInfos.Length; i++)
				{
					var task_id = config.taskInfos[i].task_id;
					mWipeOutWeekTaksDic[task_id] = config.taskInfos[i];
				}
			}
		}
		
		if ((mWipeOutWeekTaksDic == null) || (!mWipeOutWeekTaksDic.ContainsKey (taskId))) 
		{
			return false;
		}
		taskInfo = mWipeOutWeekTaksDic [taskId];
		return true;
	}

    /// <summary>
    /// Throttles Tick; the constructor sets its period to 500.
    /// </summary>
    UECounter mCounter;
    /// <summary>
    /// The task Tick takes from the first main-task cell; 0 means none.
    /// </summary>
    public uint mShowMainTaskId = 0;
    /// <summary>
    /// World-space marker created on first need and kept across scene loads until Release.
    /// </summary>
    GameObject mTaskSign = null;

    /// <summary>
    /// Creates the marker from its prefab only the first time it is needed and marks it
    /// DontDestroyOnLoad, so scene changes do not remove it. Each update moves it to the position
    /// from CanShowTaskSign and shows it, or hides it if it already exists. A missing prefab or
    /// failed creation returns quietly and is retried on the next throttled tick.
    /// </summary>
    private void UpdateTaskSign()
    {
        int instanceId = 0;
        Vector3 pos = Vector3.zero;
        if (CanShowTaskSign(ref instanceId, ref pos))
        {
            if (mTaskSign == null)
            {
                GameObject oPrefabManager = UEUITools.GetPrefab("Interface&Dialog&3DText&UETaskSign");
                if (oPrefabManager == null)
                {
                    return;
                }

                mTaskSign = UEMonoTools.CreateChild(null, oPrefabManager);
                if (mTaskSign == null)
                {
                    return;
                }
                MonoBehaviour.DontDestroyOnLoad(mTaskSign);
            }

            if (mTaskSign != null)
            {
                mTaskSign.transform.position = pos;
                mTaskSign.SetActive(true);
            }
        }
        else if (mTaskSign != null)
        {
            mTaskSign.SetActive(false);
        }
    }
    /// <summary>
    /// True only for a held key task that is not ready to claim and whose navigation target lies on
    /// the current world's instance. The template's nav position is the default. The first
    /// sub-target's nav position overrides it when its map is valid and it does not skip
    /// pathfinding. If neither applies, instanceId stays 0 and the final check fails.
    /// </summary>
    bool CanShowTaskSign(ref int instanceId, ref Vector3 pos)
    {
        instanceId = 0;
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan == null)
        {
            return false;
        }

        var task = taskMan.GetTaskTempByID(mShowMainTaskId);
        if (task == null || !task.IsKeyTask())
        {
            return false;
        }

        if (this.CanGetTaskAward(mShowMainTaskId))
        {
            return false;
        }

        var activeTask = this.GetActiveTaskByID(mShowMainTaskId);
        if (activeTask != null)
        {
            if (!task.navParam.isSkipPathFind && task.navParam.isValidMap)
            {
                instanceId = task.navParam.mapID;
                pos = task.navParam.pos.pos;
            }

            if (activeTask.subTargetIDList.Count > 0)
            {
                uint subid = activeTask.subTargetIDList[0];
                UETaskDef.UETask.TaskTarget subTask = taskMan.GetTaskTargetTemp(mShowMainTaskId, (int)subid);
                if (subTask != null && !subTask.navPos.isSkipPathFind && subTask.navPos.isValidMap)
                {
                    instanceId = subTask.navPos.mapID;
                    pos = subTask.navPos.pos.pos;
                }
            }
        }

        if (instanceId > 0 && UEGlobal.GetCurWorld() != null && instanceId == UEGlobal.GetCurWorld().InstanceID)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Destroys the marker. It survives scene loads, so this is how it is removed.
    /// </summary>
    public void Release()
    {
        if (mTaskSign != null)
        {
            // Clearing the field lets a later UpdateTaskSign create a new marker.
            GameObject.Destroy(mTaskSign);
            mTaskSign = null;
        }
    }

    /// <summary>
    /// Values after NotSelf_Acceptable are implicit: NotOnSelf_Unacceptable_Completed is 3,
    /// OnSelf_CanGetPrize 4, OnSelf_CannotGetPrize_Tracing 5, NoTracing 6 and CanTracing 7.
    /// Reordering the members changes these numbers.
    /// </summary>
    public enum TaskState
    {	
        Invalid = 0,
        NotOnSelf_Unacceptable_NotCompleted = 1,
        NotSelf_Acceptable = 2,
        NotOnSelf_Unacceptable_Completed,
        OnSelf_CanGetPrize,
        OnSelf_CannotGetPrize_Tracing,
		OnSelf_CannotGetPrize_NoTracing,
        OnSelf_CannotGetPrize_CanTracing
    };
}
