/*
 * Wraps one activity configuration record: it parses its comma-separated task id strings into
 * per-column lists and answers display and state queries against the host task manager. Column 0
 * holds the main tasks and columns 1 to 10 the related tasks, each with an optional prize id list.
 * For each column, GetNowUseID picks the task to show in this order: an active task, then a task
 * that can be received manually, then the last completed task, then the first listed.
 * GetActivityOpenState and GetUseStateTaskID apply similar checks to the separate list of state
 * tasks. Fields other than the parsed lists are read from the record on each call, with fallbacks
 * when it is null.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class UEActivity
{
    /// <summary>
    /// Index constants shared with other code; MAIN_TASK_INDEX 0 plus RELATE_TASK_MAX_COUNT 10
    /// related columns give TOTAL_TASK_COUNT 11 slots in the arrays below.
    /// </summary>
    public const int BOUNTY_TASK_ACTIVITY_INDEX = 0;
    public const int BLOOD_ARENA_ACTIVTIY_INDEX = 4; //血色杀场活动任务index
    public const int MAIN_TASK_INDEX = 0;
    public const int RELATE_TASK_MAX_COUNT = 10;  // 支线任务最大数量.
    public const int TOTAL_TASK_COUNT = 11;//totalTaskCount = mainTask + relateTask

	public int ActivityID = 0;
	
    public List<uint> StateTasks = new List<uint>();//实时性强的任务
    /// <summary>
    /// One task id list per column, filled by the constructor; slot 0 is the main list and slots 1
    /// to 10 the related columns.
    /// </summary>
    public List<uint>[] ArrRelateTasks = new List<uint>[11];
    /// <summary>
    /// Prize id lists parallel to ArrRelateTasks; slot 0 is parsed from an empty string and so ends
    /// up as an empty list.
    /// </summary>
    public List<uint>[] ArrRelateTasksPrize = new List<uint>[11];		// 支线任务的奖励
    List<uint> mRelateChildTasks = new List<uint>();


    /// <summary>
    /// Ten icon paths and ten error tips, indexed by task index 0 to 9, read by GetTaskIcon and
    /// GetErrorTip.
    /// </summary>
    List<string> mPathList;
    /// <summary>
    /// Nine prize ids, indexed 0 to 8, read by GetTaskPrize.
    /// </summary>
    List<uint> mPrizes;
    List<string> mErrorTips;

    /// <summary>
    /// Prefix joined with the record's bgPath in GetBgSpriteName.
    /// </summary>
    string mBasePath = "Interface&Atlas&Textures&Texture_Activity&";

    UIDataActivityInfo mData;

    public UEActivity(UIDataActivityInfo data)
    {
        mData = data;
        ActivityID = data.id;
        StateTasks.Clear();
        // Entries that do not parse as uint are dropped, so "101,,abc,102" yields state tasks 101
        // and 102.
        if(!string.IsNullOrEmpty(data.stateTaskID))
        {
            string[] strArr = data.stateTaskID.Split(',');
            uint taskid = 0;
            for(int i = 0; i < strArr.Length; i++)
            {
                if(uint.TryParse(strArr[i],out taskid))
                    StateTasks.Add(taskid);
            }
        }

        //-------
        mPathList = new List<string>();
        mPathList.Add(data.path1);
        mPathList.Add(data.path2);
        mPathList.Add(data.path3);
        mPathList.Add(data.path4);
        mPathList.Add(data.path5);
        mPathList.Add(data.path6);
        mPathList.Add(data.path7);
        mPathList.Add(data.path8);
        mPathList.Add(data.path9);
        mPathList.Add(data.path10);

        mErrorTips = new List<string>();
        mErrorTips.Add(data.tips1);
        mErrorTips.Add(data.tips2);
        mErrorTips.Add(data.tips3);
        mErrorTips.Add(data.tips4);
        mErrorTips.Add(data.tips5);
        mErrorTips.Add(data.tips6);
        mErrorTips.Add(data.tips7);
        mErrorTips.Add(data.tips8);
        mErrorTips.Add(data.tips9);
        mErrorTips.Add(data.tips10);

        mPrizes = new List<uint>();
        mPrizes.Add(data.prize1);
        mPrizes.Add(data.prize2);
        mPrizes.Add(data.prize3);
        mPrizes.Add(data.prize4);
        mPrizes.Add(data.prize5);
        mPrizes.Add(data.prize6);
        mPrizes.Add(data.prize7);
        mPrizes.Add(data.prize8);
        mPrizes.Add(data.prize9);

        //解析任务列表
        string strArrStrs = string.Empty;
        string strPrizeIds = string.Empty;
		// Column i takes its task string and prize string from the matching record fields; column
		// 0 uses mainTaskID and no prize string.
		for (int i = 0; i < TOTAL_TASK_COUNT; i++)
		{
			switch (i)
			{
				case 0:
					strArrStrs = data.mainTaskID;//主线任务列表
					strPrizeIds = string.Empty;
					break;
				case 1:
					strArrStrs = data.relateTaskID1;//支线任务列表1
					strPrizeIds = data.relateTaskPrizes1;
					break;
				case 2:
					strArrStrs = data.relateTaskID2;//支线任务列表2
					strPrizeIds = data.relateTaskPrizes2;
					break;
				case 3:
					strArrStrs = data.relateTaskID3;//支线任务列表3
					strPrizeIds = data.relateTaskPrizes3;
					break;
				case 4:
					strArrStrs = data.relateTaskID4;//支线任务列表4
					strPrizeIds = data.relateTaskPrizes4;
					break;
				case 5:
					strArrStrs = data.relateTaskID5;//支线任务列表5
					strPrizeIds = data.relateTaskPrizes5;
					break;
				case 6:
					strArrStrs = data.relateTaskID6;//支线任务列表6
					strPrizeIds = data.relateTaskPrizes6;
					break;
				case 7:
					strArrStrs = data.relateTaskID7;//支线任务列表7
					strPrizeIds = data.relateTaskPrizes7;
					break;
				case 8:
					strArrStrs = data.relateTaskID8;//支线任务列表8
					strPrizeIds = data.relateTaskPrizes8;
					break;
				case 9:
					strArrStrs = data.relateTaskID9;//支线任务列表9
					strPrizeIds = data.relateTaskPrizes9;
					break;
				case 10:
					strArrStrs = data.relateTaskID10;//支线任务列表10
					strPrizeIds = data.relateTaskPrizes10;
					break;
			}
			string[] strArr = strArrStrs.Split(',');
			if (strArr == null)
				continue;
			// A new list is created for every column; entries that fail to parse are skipped, so
			// an empty string gives an empty list and "0" gives a single 0 entry.
			ArrRelateTasks[i] = new List<uint>();
			for (int j = 0; j < strArr.Length; j++)
			{
				uint id = 0;
				if (uint.TryParse(strArr[j], out id))
				{
					ArrRelateTasks[i].Add(id);
				}
			}

			// Prize ids are parsed the same way, so a column's prize list may be shorter than its
			// task list.
			string[] prizeIds = strPrizeIds.Split(',');
			if (prizeIds == null)
				continue;
			ArrRelateTasksPrize[i] = new List<uint>();
			for (int j = 0; j < prizeIds.Length; j++)
			{
				uint id = 0;
				if (uint.TryParse(prizeIds[j], out id))
				{
					ArrRelateTasksPrize[i].Add(id);
				}
			}
		}
    }

    /// <summary>
    /// 获取活动名称
    /// </summary>
    /// <returns></returns>
    public string GetActivityName()
    {
        if(mData != null)
        {
            return mData.name;
        }
        return string.Empty;
    }

    /// <summary>
    /// 获取活动开放等级
    /// </summary>
    /// <returns></returns>
    public int GetOpenLevel()
    {
        if (mData != null)
        {
            return mData.level;
        }
        return 0;
    }

    /// <summary>
    /// 获取主线任务的描述
    /// </summary>
    /// <returns></returns>
    public string GetMainTaskDes()
    {
        if (mData != null)
        {
            return mData.mainTaskDes;
        }
        return string.Empty;
    }

    /// <summary>
    /// 获取主线第二任务的描述
    /// </summary>
    /// <returns></returns>
    public string GetMainTaskDes1()
    {
        if (mData != null)
        {
            return mData.mainTaskDes1;
        }
        return string.Empty;
    }


    /// <summary>
    /// 获取副本等级
    /// </summary>
    /// <returns></returns>
    public uint GetDungeonSingleLevel()
    {
        if (mData != null)
        {
            return mData.dungeonSingleLevel;
        }
        return 0;
    }

    /// <summary>
    /// 获取副本等级
    /// </summary>
    /// <returns></returns>
    public uint GetDungeonTeamLevel()
    {
        if (mData != null)
        {
            return mData.dungeonTeamLevel;
        }
        return 0;
    }
    public uint GetSingleDungeonID()
    {
        if (mData != null)
        {
            return mData.dungeonSingleID;
        }
        return 0;
    }
    public uint GetTeamDungeonID()
    {
        if (mData != null)
        {
            return mData.dungeonTeamID;
        }
        return 0;
    }
    /// <summary>
    /// 获取活动排序优先级
    /// </summary>
    /// <returns></returns>
    public uint GetPriority()
    {
        if (mData != null)
        {
            return mData.priority;
        }
        return 0;
    }

    /// <summary>
    /// 获取活动排序优先级
    /// </summary>
    /// <returns></returns>
    public float GetShowPriorty()
    {
        if (mData != null)
        {
            return mData.showPriority;
        }
        return 0;
    }

    public ACTIVITY_PARENT_TYPE GetParentType()
    {
        if (mData != null)
        {
            return (ACTIVITY_PARENT_TYPE)mData.parentType;
        }
        return ACTIVITY_PARENT_TYPE.NONE;
    }

    public bool IsAlwaysShow()
    {
        if (mData != null)
        {
            return mData.alwaysShow;
        }
        return false;
    }

    /// <summary>
    /// The three getters below index the lists directly with no range check.
    /// </summary>
    public string GetTaskIcon(int taskIndex)
    {
        return mPathList[taskIndex];
    }

    public string GetErrorTip(int taskIndex)
    {
        return mErrorTips[taskIndex];
    }

    public uint GetTaskPrize(int taskIndex)
    {
        return mPrizes[taskIndex];
    }

    //通过index判断任务是否都完成了
    public bool IsTaskComplete(int activityIndex)
    {
        UEHostTask taskMan = UEGlobal.GetHostTaskMan();
        if (taskMan != null)
        {
            try
            {
                List<uint> taskList = ArrRelateTasks[activityIndex];
                for (int i = 0; i < taskList.Count; i++)
                {
                    if (!taskMan.IsTaskComplete(taskList[i], 1))
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                BelraVex.UELogMan.LogError("IsTaskComplete error:" + ex.ToString());
                return true;
            }
        }
        return true;
    }

    //获取某一栏显示的任务List
    public List<uint> GetRelateChildTasks()
    {
        mRelateChildTasks.Clear();
        //显示一行任务前的那个任务的状态 起点
        for (int i = 1; i < TOTAL_TASK_COUNT; i++)
        {
            uint taskId = GetNowUseID(i);
            if(taskId > 0)
                mRelateChildTasks.Add(taskId);
        }
        return mRelateChildTasks;
    }

    /// <summary>
    /// 遍历获取当前服务器返回的活动需要的任务
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public uint GetNowUseID(int index)
    {
        uint taskId = 0;
        //返回当前可完成的任务
        taskId = GetActiveTaskID(index);
        if (taskId > 0)
            return taskId;

        UEHostTask taskMan = UEGlobal.GetHostTaskMan();
        if (taskMan == null)
            return 0;

        taskId = GetReceiveMannuallyTaskID(index);
        if (taskId > 0)
            return taskId;

        taskId = GetLastFinishedTaskID(index);
        if (taskId > 0)
            return taskId;

        if (ArrRelateTasks[index].Count > 0)
            taskId = ArrRelateTasks[index][0];

        return taskId;
    }

    /// <summary>
    /// 获取支线任务的奖励列表
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public List<uint> GetRelateTasksPrize(int index)
	{
		// Out-of-range indices return null instead of throwing.
		if (index >= 0 && index < ArrRelateTasksPrize.Length)
		{
			return ArrRelateTasksPrize[index];
		}
		return null;
	}

    /// <summary>
    /// 返回一组任务中可以手动领取的那一个任务
    /// 有可能返回0
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public uint GetReceiveMannuallyTaskID(int index)
    {
        UEHostTask taskMan = UEGlobal.GetHostTaskMan();
        if (taskMan == null)
            return 0;

        // Valid indices are 0 to RELATE_TASK_MAX_COUNT inclusive, which covers all 11 slots;
        // anything else returns 0.
        if (index < 0 || index > RELATE_TASK_MAX_COUNT)
            return 0;

        // List order decides: the first receivable task wins.
        for(int i = 0; i < ArrRelateTasks[index].Count; i++)
        {
            uint taskID = ArrRelateTasks[index][i];
            if (taskMan.CheckCanReceiveTaskMannually(taskID, false, true))
            {
                return taskID;
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取激活的任务 如果没有激活，则返回0
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public uint GetActiveTaskID(int index)
    {
        UEHostTask taskMan = UEGlobal.GetHostTaskMan();
        if (taskMan == null)
            return 0;

        if (index < 0 || index > RELATE_TASK_MAX_COUNT)
            return 0;

        // Returns the first task in list order that the host task manager holds as active.
        for (int i = 0; i < ArrRelateTasks[index].Count; i++)
        {
            uint taskID = ArrRelateTasks[index][i];
            if (taskMan.GetActiveTaskByID(taskID) != null)
            {
                return taskID;
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取任务状态任务ID
    /// 优先返回激活中的任务
    /// </summary>
    /// <returns></returns>
    public uint GetUseStateTaskID()
    {
        UEHostTask taskMan = UEGlobal.GetHostTaskMan();
        if (taskMan == null)
            return 0;

        //激活
        for (int i = 0; i < StateTasks.Count; i++)
        {
            if (taskMan.GetActiveTaskByID(StateTasks[i]) != null)
            {
                return StateTasks[i];
            }
        }

        //可接未激活
        for (int i = 0; i < StateTasks.Count; i++)
        {
            if (taskMan.CheckCanReceiveTaskMannually(StateTasks[i], false, true))
            {
                return StateTasks[i];
            }
        }

        //完成
        for (int i = 0; i < StateTasks.Count; i++)
        {
            if (taskMan.IsTaskComplete(StateTasks[i], 1))
            {
                return StateTasks[i];
            }
        }

        return StateTasks.Count > 0 ? StateTasks[0] : 0;
    }

    /// <summary>
    /// Scans the whole column and keeps the last completed position, so for tasks [10, 11, 12] with
    /// 10 and 11 complete it returns 11. With none complete it returns 0.
    /// </summary>
    public uint GetLastFinishedTaskID(int index)
    {
        UEHostTask taskMan = UEGlobal.GetHostTaskMan();
        if (taskMan == null)
            return 0;

        if (index < 0 || index > RELATE_TASK_MAX_COUNT)
            return 0;

        int id = 0;
        bool flag = false;
        for (int i = 0; i < ArrRelateTasks[index].Count; i++)
        {
            uint taskID = ArrRelateTasks[index][i];
            if (taskMan.IsTaskComplete(taskID, 1))
            {
                id = i;
                flag = true;
            }
        }

        if (flag)
        {
            //0开始，所以理论上不会返回0
            return ArrRelateTasks[index][id];
        }
        else
        {
            return 0;
        }
    }
    public List<uint> GetMainList()
    {
        return ArrRelateTasks[MAIN_TASK_INDEX];
    }

    /// <summary>
    /// Counts related columns 1 to 10 that have real tasks; a column that is empty or holds only a
    /// single 0 does not count. For example, columns 1 to 3 filled and the rest empty give 3.
    /// </summary>
    public int GetRelatedColNum()
    {
        int num = 0;

        for (int i = 0; i < RELATE_TASK_MAX_COUNT; i++)
        {
            if (ArrRelateTasks[i + 1].Count == 0 || (ArrRelateTasks[i + 1].Count == 1 && ArrRelateTasks[i + 1][0] == 0))
            {
                num++;
            }
        }
        return RELATE_TASK_MAX_COUNT - num;
    }

    public ACTIVITY_TYPE GetOpenType()
    {
        if (mData != null)
        {
            return (ACTIVITY_TYPE)mData.openType;
        }
        return ACTIVITY_TYPE.NONE;
    }

    //获得扫荡vip等级
    public uint GetWipeOutVipLevel()
    {
        if (mData != null)
        {
            return mData.wipeoutVipLevel;
        }

        return 0;
    }

    /// <summary>
    /// Clears this activity's "new" flag in the normal map, or else in the PVP map, then updates
    /// the matching red point. The red point stays on unless IsAllNewFalse reports true for that
    /// parent type. Nothing happens when the activity is in neither map.
    /// </summary>
    public void CheckShowRedPointNew()
    {
        if (UEGlobal.GetActivityMan() != null && UEGlobal.GetRedPointMan() != null)
        {
            if (UEGlobal.GetActivityMan().RedPointActivity.ContainsKey(ActivityID))
            {
                UEGlobal.GetActivityMan().RedPointActivity[ActivityID] = false;
                UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.Activity, !UEGlobal.GetActivityMan().IsAllNewFalse(ACTIVITY_PARENT_TYPE.NORMAL));
            }
            else if (UEGlobal.GetActivityMan().RedPointPVPActivity.ContainsKey(ActivityID))
            {
                UEGlobal.GetActivityMan().RedPointPVPActivity[ActivityID] = false;
                UEGlobal.GetRedPointMan().ShowNewRedPoint(UERedPointMan.RedPointNewType.PVPActivity, !UEGlobal.GetActivityMan().IsAllNewFalse(ACTIVITY_PARENT_TYPE.PVP));
            }
        }
    }

    public string  GetBgSpriteName()
    {
        if (mData != null)
        {
            return mBasePath + mData.bgPath;
        }

        return string.Empty;
    }

    public string GetOpenDes()
    {
        if (mData != null)
        {
            return mData.openDes;
        }

        return string.Empty;
    }

    public string GetPrizeDes()
    {
        if (mData != null)
        {
            return mData.prizeDes;
        }

        return string.Empty;
    }

    /// <summary>
    /// The level gate comes first and is the only place that shows a notify itself; showTaskErro is
    /// also passed on to the receive check.
    /// </summary>
    public ACTIVITY_OPEN_STATE GetActivityOpenState(bool showTaskErro = false)
    {
        int hostLevel = UEGlobal.GetHostPlayerLevel();
        if (hostLevel < GetOpenLevel())
        {
            if (showTaskErro)
                UEGlobal.ShowNotify(UEGlobal.GetString("ACTIVITY_NOTOPEN"), DlgTipMan.MessageType.ERROR);
            return ACTIVITY_OPEN_STATE.LOCK;
        }

        UEHostTask taskMan = UEGlobal.GetHostTaskMan();
        if (taskMan == null)
            return ACTIVITY_OPEN_STATE.LOCK;

        bool finish = true;
        bool timeFree = true;
        // State task ids of 0 are skipped. If no non-zero id remains, the activity is not time
        // limited and is reported open.
        for (int i = 0; i < StateTasks.Count; i++)
        {
            if (StateTasks[i] <= 0)
                continue;

            timeFree = false;

            // Any active or manually receivable state task opens the activity at once, before
            // completion of the rest is checked.
            if (taskMan.GetActiveTaskByID(StateTasks[i]) != null ||
                taskMan.CheckCanReceiveTaskMannually(StateTasks[i], showTaskErro, false))
            {
                return ACTIVITY_OPEN_STATE.OPEN;
            }
            if (finish && !taskMan.IsTaskComplete(StateTasks[i], 1))
            {
                finish = false;
            }
        }
        
        if (timeFree)
            return ACTIVITY_OPEN_STATE.OPEN;
        // FINISH only when every non-zero state task is complete; otherwise the result is LOCK.
        // For example, tasks {5, 6} with 5 complete and 6 neither receivable nor complete give
        // LOCK.
        if (finish)
            return ACTIVITY_OPEN_STATE.FINISH;

        return ACTIVITY_OPEN_STATE.LOCK;
    }

    /// <summary>
    /// Both static getters return -1 when the client special config is missing.
    /// </summary>
    public static int GetLeagueActivityID()
    {
        if (UEGlobal.GetClientSpecialConf() != null)
        {
            return UEGlobal.GetClientSpecialConf().LeagueActivityID;
        }
        return -1;
    }

    public static int GetLimitTimeActivityID()
    {
        if (UEGlobal.GetClientSpecialConf() != null)
        {
            return UEGlobal.GetClientSpecialConf().LimitTimeActivityID;
        }
        return -1;
    }
}

public class PriotyTask
{
    public uint id;
    public uint priority;
}
