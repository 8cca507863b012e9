using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgMainTask: the members the code calls on it.
/// </summary>
public class DlgMainTask : DlgChild
{
    public class TaskAniParam
    {
        public TaskAniType aniType;
        public uint taskTID;
    }

    public enum TaskAniType
    {
        TASK_FINISHED = 0,
        TASK_RECEIVE = 1,
    }

    public void RefreshTaskData()
    {
        throw new NotImplementedException();
    }

    public void ShowNewTip()
    {
        throw new NotImplementedException();
    }

    public void PlayTaskAni(DlgMainTask.TaskAniParam param)
    {
        throw new NotImplementedException();
    }

    public void RefreshTaskCell(uint id, bool arg1 = false)
    {
        throw new NotImplementedException();
    }

    public DlgScrollView _taskListUI;

    public void RefreshSceneVarData()
    {
        throw new NotImplementedException();
    }

    public void ResetPos()
    {
        throw new NotImplementedException();
    }
}
