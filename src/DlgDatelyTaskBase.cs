using System.Collections.Generic;

/// <summary>
/// Base of the daily and weekly task dialogs: the periodic tasks of one kind (from the daily task
/// table, by task_type) and how many of them are done. A chosen row claims its task's award when
/// it waits, and otherwise goes to the task (its help).
/// </summary>
public class DlgDatelyTaskBase : DlgPanel
{
    public DlgScrollView _taskList;
    public UILabel _completeLabel;

    protected List<UIDataDailyTask> mTasks = new List<UIDataDailyTask>();

    /// <summary>
    /// Rebuilds the list of the given kind from the host's daily task data.
    /// </summary>
    public void RefreshData(UETaskUIMan.TASK_DATELY_TYPE type)
    {
        mTasks = new List<UIDataDailyTask>();
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        List<UIDataDailyTask> all = hostTask != null ? hostTask.GetDailyTaskData() : null;
        if (all != null)
        {
            for (int i = 0; i < all.Count; i++)
            {
                if (all[i] != null && all[i].task_type == (int)type)
                {
                    mTasks.Add(all[i]);
                }
            }
        }
        if (_taskList != null)
        {
            _taskList.Init(mTasks.Count, OnCreateTaskCell, OnSelectTaskCell);
            _taskList.UpdateView();
        }
        if (_completeLabel != null && hostTask != null)
        {
            string result = _completeLabel.text;
            hostTask.GetDailyTaskCompleteResult(ref result, type);
            _completeLabel.text = result;
        }
    }

    private void OnCreateTaskCell(DlgGridCell cell, int index)
    {
        if (index < 0 || index >= mTasks.Count)
        {
            return;
        }
        UILabel label = cell.GetCellComponent<UILabel>(0);
        if (label == null)
        {
            label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        }
        if (label != null)
        {
            label.text = mTasks[index].name;
        }
    }

    private void OnSelectTaskCell(DlgGridCell cell, int index)
    {
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (hostTask == null || index < 0 || index >= mTasks.Count || mTasks[index].taskID <= 0)
        {
            return;
        }
        uint taskID = (uint)mTasks[index].taskID;
        if (hostTask.GetTaskState(taskID) == UEHostTask.TaskState.OnSelf_CanGetPrize)
        {
            UEC2SCmd.UEGSC2STaskNotify((byte)UETaskDef.SCTaskOperation.enumTOGetAward, taskID);
        }
        else
        {
            UETaskUtil.HandleTaskHelpOperation(taskID, true);
        }
    }
}
