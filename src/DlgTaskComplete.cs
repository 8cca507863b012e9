/*
 * Shows finished tasks one at a time for SHOW_TIME seconds each: a task arriving while another
 * shows waits in a first-in, first-out queue, and Tick moves to the next on real time, hiding the
 * panel when none is left.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Announces completed tasks and achievements, one at a time for SHOW_TIME seconds.
/// </summary>
public class DlgTaskComplete : DlgPanel
{
    public const float SHOW_TIME = 2f;

    public UILabel _taskName;

    private readonly List<uint> mWaiting = new List<uint>();
    /// <summary>
    /// Negative while nothing shows; otherwise the realtimeSinceStartup value at which the current
    /// name ends.
    /// </summary>
    private float mShowEnd = -1f;

    public void ShowTaskComplte(uint taskId)
    {
        if (mShowEnd >= 0f)
        {
            mWaiting.Add(taskId);
            return;
        }
        ShowTask(taskId);
    }

    private void ShowTask(uint taskId)
    {
        // Set before the label check, so the queue still advances without a label.
        mShowEnd = Time.realtimeSinceStartup + SHOW_TIME;
        if (_taskName == null)
        {
            return;
        }
        UETaskMan taskMan = UEGlobal.GetTaskMan();
        UETaskDef.UETask task = taskMan != null ? taskMan.GetTaskTempByID(taskId) : null;
        _taskName.text = task != null ? taskMan.GetTaskNameStringByID(task.taskName, taskId) : taskId.ToString();
    }

    protected override void Tick()
    {
        base.Tick();
        if (mShowEnd < 0f || Time.realtimeSinceStartup < mShowEnd)
        {
            return;
        }
        mShowEnd = -1f;
        if (mWaiting.Count > 0)
        {
            uint next = mWaiting[0];
            mWaiting.RemoveAt(0);
            ShowTask(next);
        }
        else
        {
            Hide();
        }
    }
}
