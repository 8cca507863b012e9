using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The task templates of the game data, by task id.
/// </summary>
public class UETaskMan
{
    Dictionary<uint, UETaskDef.UETask> mTasks = new Dictionary<uint, UETaskDef.UETask>();

    public int GetGroupOrderIDByTaskID(uint a0)
    {
        throw new NotImplementedException();
    }

    public string GetTaskDesStringByID(uint a0, uint a1 = 0)
    {
        throw new NotImplementedException();
    }

    public string GetTaskDesc(uint a0)
    {
        throw new NotImplementedException();
    }

    public string GetTaskName(uint a0)
    {
        throw new NotImplementedException();
    }

    public string GetTaskNameStringByID(string a0, uint a1)
    {
        throw new NotImplementedException();
    }

    public UETaskDef.UETask.TaskTarget GetTaskTargetTemp(uint a0, int a1)
    {
        throw new NotImplementedException();
    }

    public UETaskDef.UETask GetTaskTempByID(uint a0)
    {
        UETaskDef.UETask task;
        return mTasks.TryGetValue(a0, out task) ? task : null;
    }

    public UETaskDef.UETask GetTaskTempByID(int a0)
    {
        return GetTaskTempByID((uint)a0);
    }

    public bool IsGroupIDPointToAchievementTask(int a0, ref uint a1)
    {
        throw new NotImplementedException();
    }

    public int dataVersion;
    public int version;
}
