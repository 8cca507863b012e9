/*
 * Models a day-task welfare activity built from the task activity config row that matches the
 * welfare data's task_active_id. The constructor runs InitTask, which turns that row's
 * comma-separated task content ids into DayTaskActivity objects. Each DayTaskActivity looks up its
 * own task config, and its per-tab task id lists are checked against the host task manager for
 * claimable awards. The timing overrides read the matched row and fall back to the base class when
 * no row matched. GetTime combines those values into the start, end, preview and delay-end times.
 */
using UnityEngine;
using System.Collections.Generic;
using UEWelfare;

public class UEWelfareDayTask : UEWelfareBase {

    /// <summary>
    /// Null when task_active_id is 0 or less, or when no config row has that id; every override
    /// below checks for this.
    /// </summary>
    private UIDataWelfareTaskActivity mTaskActivity;
    private List<DayTaskActivity> mDayTaskLst = new List<DayTaskActivity>();

    public UEWelfareDayTask(UIDataWelfare uidata)
        : base(uidata)
    {
        // Runs during construction, so the timing and state overrides only see the task activity
        // once the base constructor has finished.
        InitTask();
    }

    void InitTask()
    {
        if (mUIData != null && mUIData.task_active_id > 0)
        {
            List<UIDataWelfareTaskActivity> lst = UIDataUtil.GetLstWelfareTaskActivity();
            for (int i = 0; i < lst.Count; ++ i)
            {
                if (lst[i].id == mUIData.task_active_id)
                {
                    mTaskActivity = lst[i];
                    break;
                }
            }
        }

        if (mTaskActivity != null)
        {
            // Entries that fail to parse or are not positive are skipped. For example
            // "101,,abc,0,102" gives exactly two tasks, 101 and 102, in list order.
            string[] vaskStr = mTaskActivity.task_content_id_list.Split(',');
            // Clearing first means a repeated InitTask rebuilds the list instead of appending
            // duplicates.
            mDayTaskLst.Clear();
            for (int i = 0; i < vaskStr.Length; ++i)
            {
                int id;
                if (int.TryParse(vaskStr[i], out id))
                {
                    if (id > 0)
                    {
                        DayTaskActivity dayTask = new DayTaskActivity();
                        dayTask.Init(id);
                        mDayTaskLst.Add(dayTask);
                    }
                }
            }
        }
    }

    public UIDataWelfareTaskActivity GetTaskActivity()
    {
        return mTaskActivity;
    }

    public List<DayTaskActivity> GetDayTaskActivity()
    {
        return mDayTaskLst;
    }

    public override bool HasUngetedAward()
    {
        // With at least one day task the answer comes only from the tasks, even when the result is
        // false. Only an empty list defers to the base class.
        if (mDayTaskLst != null && mDayTaskLst.Count > 0)
        {
            for (int i = 0; i < mDayTaskLst.Count; ++i )
            {
                if (mDayTaskLst[i].HaveAwardGet())
                {
                    return true;
                }
            }
            return false;
        }
        return base.HasUngetedAward();
    }

    protected override System.DateTime GetBeginTime()
    {
        if (mTaskActivity != null)
        {
            return GetDateTimeByStr(mTaskActivity.time_begin);
        }
        return base.GetBeginTime();
    }

    protected override System.DateTime GetEndTime()
    {
        if (mTaskActivity != null)
        {
            return GetDateTimeByStr(mTaskActivity.time_end);
        }
        return base.GetEndTime();
    }

    protected override int GetDelayTime()
    {
        if (mTaskActivity != null)
        {
            return mTaskActivity.delay;
        }
        return base.GetDelayTime();
    }

    protected override int GetPeriodTime()
    {
        if (mTaskActivity != null)
        {
            return mTaskActivity.period;
        }
        return base.GetPeriodTime();
    }

    protected override UEWelfare.OpenTimeType GetOpenTimeType()
    {
        if (mTaskActivity != null)
        {
            return (UEWelfare.OpenTimeType)mTaskActivity.open_time_type;
        }
        return base.GetOpenTimeType();
    }

    public override ActivityState GetState()
    {
        if (mTaskActivity != null)
        {
            // The server and role visibility rules from the config are applied before time. An
            // activity hidden for this server or role reports OutofDate whatever the time window
            // says.
            if (!CheckSpecialLimit(mTaskActivity.GetInvisibleServer(), (ReturnServerShowType)mTaskActivity.visible_server, (ReturnRoleShowType)mTaskActivity.visible_role))
            {
                return ActivityState.OutofDate;
            }
            return GetStateByTime();
        }
        return base.GetState();
    }

    public override void GetTime(out System.DateTime startTime, out System.DateTime endTime,
        out System.DateTime previewTime, out System.DateTime delayEndTime)
    {
        // MinValue and MaxValue act as "no bound" markers. Unlimited and unknown open types leave
        // them unchanged, and the preview and delay logic below checks for them.
        startTime = System.DateTime.MinValue;
        endTime = System.DateTime.MaxValue;
        previewTime = System.DateTime.MinValue;
        delayEndTime = System.DateTime.MinValue;


        switch (GetOpenTimeType())
        {
            case UEWelfare.OpenTimeType.Unlimited:
                {
                    // nothing to do
                    break;
                }
            case UEWelfare.OpenTimeType.AbsoluteTime:
                {
                    startTime = GetBeginTime();
                    endTime = GetEndTime();
                    break;
                }
            case UEWelfare.OpenTimeType.RelativeToServerOpen:
            case UEWelfare.OpenTimeType.RelativeToRoleCreate:
            case UEWelfare.OpenTimeType.RelativeToServerMerge:
            case UEWelfare.OpenTimeType.RelativeToReturnTIme:
                {
                    // All four relative types share the end and rounding logic, and this chain
                    // only chooses the anchor time. For return time without a host player, the
                    // start stays MinValue.
                    if (GetOpenTimeType() == UEWelfare.OpenTimeType.RelativeToServerOpen)
                    {
                        startTime = UEWelfareUtil.GetServerOpenDateTime();
                    }
                    else if (GetOpenTimeType() == UEWelfare.OpenTimeType.RelativeToRoleCreate)
                    {
                        startTime = UEWelfareUtil.GetRoleCreateDateTime();
                    }
                    else if (GetOpenTimeType() == UEWelfare.OpenTimeType.RelativeToServerMerge)
                    {
                        startTime = UEWelfareUtil.GetServerMerageDateTime();
                    }
                    else if (GetOpenTimeType() == UEWelfare.OpenTimeType.RelativeToReturnTIme)
                    {
                        UEHostPlayer host = UEGlobal.GetHostPlayer();
                        if (host != null)
                        {
                            startTime = UETimeUtil.MakeTime(host.last_return_time);
                        }
                    }
                    // A period of 0 means the activity has no end. Any other period is counted in
                    // hours from the anchor.
                    if (GetPeriodTime() == 0)
                    {
                        endTime = System.DateTime.MaxValue;
                    }
                    else
                    {
                        endTime = startTime.AddHours(GetPeriodTime());
                    }

                    if(mTaskActivity != null)
                    {
                        int day = 0;
                        // The end is moved back to the latest point at hour ONE_DAY_START_TIME,
                        // with zero minutes, seconds and milliseconds, that is not after the
                        // computed end. With boundary hour S, an end of 14:30 with 14 ≥ S goes to
                        // S:00 the same day. An end of 03:20 with 3 < S goes to S:00 the previous
                        // day because day becomes -1.
                        if (endTime.Hour < UETimeUtil.ONE_DAY_START_TIME)
                        {
                            day = -1;
                        }
                        System.TimeSpan time = new System.TimeSpan(day, UETimeUtil.ONE_DAY_START_TIME - endTime.Hour, -endTime.Minute, -endTime.Second, -endTime.Millisecond);
                        endTime = endTime.Add(time);
                    } 
                    break;
                }
            default:
                break;
        }


        // Preview starts pre_notice_time hours before the start, and the delay phase ends
        // GetDelayTime hours after it. When the start is a sentinel, both copy it so callers see
        // the same "no bound" marker.
        if (startTime != System.DateTime.MinValue && startTime != System.DateTime.MaxValue)
        {
            if (mUIData != null)
            {
                previewTime = startTime.AddHours(-mUIData.pre_notice_time);
            }
            
            delayEndTime = startTime.AddHours(GetDelayTime());
        }
        else
        {
            previewTime = startTime;
            delayEndTime = startTime;
        }
    }

    /// <summary>
    /// Wraps one welfare task config entry. Its lst holds one group per tab, and each group has its
    /// own task id list.
    /// </summary>
    public class DayTaskActivity
    {
        private UIDataWelfareTask mUIData;
        /// <summary>
        /// Number of tab groups in the task config. It stays 0 when Init finds no matching id.
        /// </summary>
        private int mTypeCount;

        public DayTaskActivity()
        {
        }

        /// <summary>
        /// Does a linear search of the welfare task config. If the id is unknown, mUIData stays
        /// null and HaveAwardGet then reports false.
        /// </summary>
        public void Init(int id)
        {
            List<UIDataWelfareTask> taskLst = UIDataUtil.GetLstWelfareTask();
            for (int i = 0; i < taskLst.Count; ++ i)
            {
                if (id == taskLst[i].id)
                {
                    mUIData = taskLst[i];
                    mTypeCount = mUIData.lst.Count;
                    break;
                }
            }
        }

        public UIDataWelfareTask GetUIData()
        {
            return mUIData;
        }

        public int GetTypeCount()
        {
            return mTypeCount;
        }

        /// <summary>
        /// True as soon as any tab has a task whose award the host task manager says can be
        /// claimed.
        /// </summary>
        public bool HaveAwardGet()
        {
            if (mUIData == null)
            {
                return false;
            }

            for (int i = 0; i < mUIData.lst.Count; ++ i)
            {
                if (HaveAwardGetByTabIndex(i))
                {
                    return true;
                }
            }

            return false;
        }

        public bool HaveAwardGetByTabIndex(int typeIndex)
        {
            UEHostTask taskMan = UEGlobal.GetHostTaskMan();
            if (taskMan == null)
            {
                return false;
            }

            // Out-of-range tab indexes report no award instead of throwing.
            if (typeIndex < 0 || typeIndex >= mUIData.lst.Count)
            {
                return false;
            }

            for (int i = 0; i < mUIData.lst[typeIndex].taskIdLst.Count; ++i)
            {
                if(taskMan.CanGetTaskAward((uint)mUIData.lst[typeIndex].taskIdLst[i]))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
