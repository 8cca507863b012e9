using System;

/// <summary>
/// Base of the daily and weekly task dialogs: refreshes the list of one kind of periodic task.
/// </summary>
public class DlgDatelyTaskBase : DlgPanel
{
    protected UETaskUIMan.TASK_DATELY_TYPE mDatelyType;

    public UETaskUIMan.TASK_DATELY_TYPE GetDatelyType()
    {
        return mDatelyType;
    }

    /// <summary>
    /// Rebuilds the task list of the given kind from the host's tasks.
    /// </summary>
    public void RefreshData(UETaskUIMan.TASK_DATELY_TYPE type)
    {
        mDatelyType = type;
        throw new NotImplementedException();
    }
}
