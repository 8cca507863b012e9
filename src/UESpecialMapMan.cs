/*
 * Keeps a seconds-based countdown and computes the chaos maze's remaining open time.
 * StartCountingTime arms the countdown. Counting, when run, adds real tick time unless paused and
 * marks the countdown finished once the period is reached. GetLeftTime reports the whole seconds
 * left. StopCounting disarms it, and GetChaosMazeLeftTime reads task open-time conditions
 * independently of this countdown.
 */
using UnityEngine;

public class UESpecialMapMan
{
    private bool mIsStartCount = false;
    /// <summary>
    /// Countdown length in seconds, compared against usedTime, which also counts seconds.
    /// </summary>
    private int peroid = 0;
    private float usedTime = 0f;
    private bool isStartCountChaosMaze;

    public bool IsStartCount
    {
        get { return mIsStartCount; }
    }

    /// <summary>
    /// Starts true, so GetLeftTime returns 0 before any countdown begins.
    /// </summary>
    private bool mIsFinishCount = true;
    public bool IsFinishCount
    {
        get { return mIsFinishCount; }
    }

    public bool IsPause
    {
        get;
        set;
    }
    public UESpecialMapMan()
    {

    }
    public bool Init()
    {
        mIsStartCount = false;
        mIsFinishCount = true;
        IsPause = false;
        return true;
    }
    public void Tick(uint delTime)
    {

    }
    //获取混沌迷宫剩余时间
    public int GetChaosMazeLeftTime()
    {
        int remainTime = 0;
        UEActivityMan activityMan = UEGlobal.GetActivityMan();
        if (activityMan == null)
        {
            return remainTime;
        }
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan == null)
        {
            return remainTime;
        }
        UEActivity ChaosMazeActivity = activityMan.GetActivityByType(ACTIVITY_TYPE.ACTIVITY_CHAOSMAZE);
        if (ChaosMazeActivity == null)
        {
            return remainTime;
        }
        // Returns the first positive time reported by IsInOpenTime across the activity's state
        // tasks and their deliver conditions. It returns 0 when the activity is locked or no
        // condition is currently open.
        if (ChaosMazeActivity.GetActivityOpenState(false) != ACTIVITY_OPEN_STATE.LOCK)
        {
            if (ChaosMazeActivity.StateTasks != null && ChaosMazeActivity.StateTasks.Count > 0)
            {
                uint taskId = 0;
                UETaskDef.UETask task = null;
                for (int i = 0; i < ChaosMazeActivity.StateTasks.Count; i++)
                {
                    taskId = ChaosMazeActivity.StateTasks[i];
                    if (taskId > 0)
                    {
                        task = taskMan.GetTaskTempByID(taskId);
                    }
                    if (task != null && task.taskDeliverConds.Count > 0)
                    {
                        UETaskDef.UETask.TaskCond curTask = null;
                        int time = 0;
                        for (int j = 0; j < task.taskDeliverConds.Count; j++)
                        {
                            time = 0;
                            curTask = null;
                            curTask = task.taskDeliverConds[j];
                            if (curTask != null && curTask.openTimeParam != null && curTask.openTimeParam.IsInOpenTime(ref time) && time > 0)
                            {
                                return time;
                            }
                        }
                    }
                }

            }

        }
        return remainTime;
    }

    private void Counting()
    {
        if (mIsStartCount && !mIsFinishCount)
        {
            if (!IsPause)
            {
                uint realDeltaTime = UEGlobal.GetRealTickTime();

                // Example: a 16 ms real tick adds 0.016 seconds.
                usedTime = usedTime + (float)realDeltaTime * 0.001f;//毫秒转换成秒
                if (usedTime >= peroid)
                {
                    mIsFinishCount = true;
                }
            }
        }
    }

    public void StartCountingTime(int countDownPeroid, bool forceRestart = false)
    {
        // Does nothing while a countdown is already started unless forceRestart is set, so
        // repeated calls do not reset the progress.
        if (!mIsStartCount || forceRestart)
        {
            peroid = countDownPeroid;
            usedTime = 0;
            mIsStartCount = true;
            IsPause = false;
            mIsFinishCount = false;
        }
    }
    public void StopCounting()
    {
        mIsFinishCount = true;
        mIsStartCount = false;
        IsPause = false;
        usedTime = 0;
        peroid = 0;
    }

    public int GetLeftTime()
    {
        if (mIsFinishCount)
        {
            return 0;
        }
        // The fractional part is truncated: period 60 with 12.7 s used gives 47.3, reported as 47.
        int result = (int)(peroid - usedTime);
        if (result <= 0)
        {
            return 0;
        }
        return result;
    }

    public void Release()
    {

    }
}
