using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The offers of new tasks the host may take: one row each (DlgNewTaskNotifyCell); yes asks the
/// server for the task, no drops the offer; the dialog closes when none is left.
/// </summary>
public class DlgNewTaskNotify : DlgPanel
{
    public DlgScrollView _scrollView;

    private readonly List<uint> mTasks = new List<uint>();

    public void AddNewTask(uint taskId)
    {
        if (!mTasks.Contains(taskId))
        {
            mTasks.Add(taskId);
        }
        Refresh();
    }

    private void Refresh()
    {
        if (mTasks.Count == 0)
        {
            Close();
            return;
        }
        if (_scrollView != null)
        {
            _scrollView.Init(mTasks.Count, OnCreateCell, null);
            _scrollView.UpdateView();
        }
    }

    private void OnCreateCell(DlgGridCell cell, int index)
    {
        DlgNewTaskNotifyCell taskCell = cell.GetComponent<DlgNewTaskNotifyCell>();
        if (taskCell != null && index >= 0 && index < mTasks.Count)
        {
            taskCell.Init(mTasks[index], OnAnswer);
        }
    }

    private void OnAnswer(uint taskID, bool accept)
    {
        mTasks.Remove(taskID);
        if (accept)
        {
            UEHostTask hostTask = UEGlobal.GetHostTaskMan();
            if (hostTask != null && hostTask.CheckCanReceiveTaskMannually(taskID, true, false))
            {
                UEC2SCmd.UEGSC2STaskNotify(UETaskDef.ECliNotif.enumCliNotifyReqTask, taskID);
            }
        }
        Refresh();
    }
}
