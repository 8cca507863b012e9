using System;
using System.Collections.Generic;
using UnityEngine;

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

    // the objects of the new-task tip and of the receive / finish animations
    public GameObject _newTip;
    public GameObject _receiveAni;
    public GameObject _finishAni;

    // the tasks of the list, in order
    private readonly List<uint> mTaskIDs = new List<uint>();

    public override void OnShow()
    {
        base.OnShow();
        RefreshTaskData();
    }

    void AddTask(UETaskDef.ActiveTask task)
    {
        if (task != null && task.taskTemp != null && task.taskTemp.canBeShown && !mTaskIDs.Contains(task.taskTID))
        {
            mTaskIDs.Add(task.taskTID);
        }
    }

    /// <summary>
    /// The list: the main task, the instance (region) task, the traced task and the traced branch
    /// task.
    /// </summary>
    public void RefreshTaskData()
    {
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        mTaskIDs.Clear();
        if (hostTask != null)
        {
            AddTask(hostTask.GetActiveMainTask());
            AddTask(hostTask.GetActiveRegionTask());
            AddTask(hostTask.GetTraceTask());
            AddTask(hostTask.GetTraceBranchTask());
        }
        if (_taskListUI != null)
        {
            _taskListUI.Init(mTaskIDs.Count, OnCreateCell, OnSelectCell);
            _taskListUI.UpdateView();
        }
    }

    private void OnCreateCell(DlgGridCell cell, int index)
    {
        if (index < 0 || index >= mTaskIDs.Count)
        {
            return;
        }
        DlgMainTaskCell taskCell = cell as DlgMainTaskCell;
        if (taskCell != null)
        {
            taskCell._taskID = mTaskIDs[index];
        }
        UILabel label = cell.GetCellComponent<UILabel>(0);
        if (label == null)
        {
            label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        }
        if (label != null)
        {
            label.text = GetTaskText(mTaskIDs[index]);
        }
    }

    // name and progress ("name 1/3") of a held task
    private static string GetTaskText(uint taskID)
    {
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (taskMan == null || hostTask == null)
        {
            return string.Empty;
        }
        string text = taskMan.GetTaskName(taskID);
        UETaskDef.ActiveTask task = hostTask.GetActiveTaskByID(taskID);
        if (task != null && task.taskTemp != null && task.taskTemp.targetTotalScore > 0)
        {
            text += " " + UIUtility.GetProgressText(task.GetCurrentScore(), task.taskTemp.targetTotalScore);
        }
        return text;
    }

    /// <summary>
    /// Clicking a task accepts it when it can be taken, or traces it and runs its help while held and
    /// unfinished; a finished task does nothing here (awards are taken on the task pages).
    /// </summary>
    private void OnSelectCell(DlgGridCell cell, int index)
    {
        if (index >= 0 && index < mTaskIDs.Count)
        {
            UEHostTask.TrackTask(mTaskIDs[index]);
        }
    }

    public void ShowNewTip()
    {
        if (_newTip != null)
        {
            _newTip.SetActive(true);
        }
    }

    public void PlayTaskAni(DlgMainTask.TaskAniParam param)
    {
        if (param == null)
        {
            return;
        }
        GameObject ani = param.aniType == TaskAniType.TASK_RECEIVE ? _receiveAni : _finishAni;
        if (ani != null)
        {
            ani.SetActive(false);
            ani.SetActive(true);
        }
    }

    /// <summary>
    /// Redraws the cell of task id; a task not in the list rebuilds the list.
    /// </summary>
    public void RefreshTaskCell(uint id, bool rebuild = false)
    {
        int index = mTaskIDs.IndexOf(id);
        DlgGridCell cell = index >= 0 && _taskListUI != null ? _taskListUI.GetCell(index) : null;
        if (cell == null || rebuild)
        {
            RefreshTaskData();
            return;
        }
        OnCreateCell(cell, index);
    }

    public DlgScrollView _taskListUI;

    /// <summary>
    /// The instance's values (kills, time ...) changed: the tasks are shown again.
    /// </summary>
    public void RefreshSceneVarData()
    {
        RefreshTaskData();
    }

    public void ResetPos()
    {
        if (_taskListUI != null)
        {
            _taskListUI.ScrollToTop();
        }
    }
}
