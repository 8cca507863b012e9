/// <summary>
/// Holds the shared state of a league activity: its type, accumulated task experience, duration and
/// end time, plus a list of info entries it exposes. Subclasses supply the totals through abstract
/// initializers run from the constructor, and provide ids, task and dialog names. Remaining time is
/// the end second minus the seconds passed today, and task progress is the completed count over the
/// task's max finish count.
/// </summary>
public abstract class UELeagueActivityBase
{
    protected UELeagueActivityMan.LeagueActivityType mType;
    protected long mTaskExp = 0;
    protected uint mAddedTickTime = 0;
    protected int mTotalSeconds;
    protected int mEndTimeSeconds;

    protected System.Collections.Generic.List<ActivityInfoBase> mInfos = new System.Collections.Generic.List<ActivityInfoBase>();

    public UELeagueActivityBase(UELeagueActivityMan.LeagueActivityType type)
    {
        mType = type;

        // These overrides run before the subclass constructor body, so they must not depend on
        // fields that body sets.
        mTotalSeconds = InitTotalSeconds();
        mEndTimeSeconds = InitEndTimeSeconds();
    }

    public abstract void SetCmd(UEGSCmd gsCmd);
    protected abstract int InitTotalSeconds();
    protected abstract int InitEndTimeSeconds();

    public abstract uint GetRelateTaskID();

    //帮派活动ID、联盟战争ID等
    public abstract long GetSelfID();

    public abstract string GetDlgName();
    public abstract string GetPushDlgName();

    public virtual System.Collections.Generic.List<ActivityInfoBase> GetActivityInfos()
    {
        return mInfos;
    }
    public abstract class ActivityInfoBase
    {
        protected UELeagueActivityBase mLeagueActivity;

        public abstract string GetName();
        public abstract long GetID();
        public abstract int GetValue();

        protected ActivityInfoBase()
        {

        }

        public UELeagueActivityBase GetActivity()
        {
            return mLeagueActivity;
        }
    }

    public UELeagueActivityMan.LeagueActivityType GetActivityType()
    {
        return mType;
    }

    public long GetRalateTaskExp()
    {
        return mTaskExp;
    }

    public float GetRalateTaskProgress()
    {
        if (UEGlobal.GetHostTaskMan() != null && UEGlobal.GetTaskMan() != null)
        {
            UETaskDef.UETask tdTask = UEGlobal.GetTaskMan().GetTaskTempByID(GetRelateTaskID());
            // Example: 3 completions of a task with maxFinishCount 4 give 0.75; missing managers,
            // an unknown task or a max of 0 give 0.
            if (tdTask != null && tdTask.maxFinishCount > 0)
                return UEGlobal.GetHostTaskMan().GetTaskCompleteCount(GetRelateTaskID()) / (float)tdTask.maxFinishCount;
        }

        return 0;
    }

    //获得剩余时间
    public virtual int GetLeftSecond()
    {
        // Turns negative once today's elapsed seconds pass the end time.
        return mEndTimeSeconds - UETimeUtil.GetTodayPassSeconds(false);
    }

    public virtual int GetTotalSeconds()
    {
        return mTotalSeconds;
    }
    public void AddTaskExp(long exp, bool reset)
    {
        if(reset)
        {
            mTaskExp = 0;
        }
        mTaskExp += exp;
    }

    public virtual void Tick(uint deltime)
    {
        // Once more than 1000 accumulates, the counter restarts at 0 and drops the excess.
        mAddedTickTime += deltime;
        if (mAddedTickTime > 1000)
        {
            mAddedTickTime = 0;
        }
    }

    /// <summary>
    /// 排行榜显示的最大值
    /// </summary>
    protected virtual int GetShowMaxCount()
    {
        return int.MaxValue;
    }
}
