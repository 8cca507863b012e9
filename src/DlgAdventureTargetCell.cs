/*
 * Shows one target of a task as a grid cell: its description, its progress text, whether it is
 * done, and a help button. Init stores the cell index and task id, then RefreshTarget rebuilds
 * everything from the host task manager and the task templates each time it is called.
 */
using UnityEngine;

public class DlgAdventureTargetCell : DlgGridCell
{
	//名字描述
	public UILabel _targetName;
	//数量描述
	public UILabel _targetCount;
    public DlgButton _helpOperateBtn;

    public GameObject _doneObj;
    public GameObject _todoObj;

    /// <summary>
    /// A task id of 0 means no task; RefreshTarget then leaves the cell cleared.
    /// </summary>
    private uint _taskID; 
	/// <summary>
	/// --初始化----
	/// </summary>
	/// <param name="index"></param>
	/// <param name="taskID"></param>
	public void Init(int index, uint taskID)
	{
		base.OnInit();
		Index = index;
        _taskID = taskID;
		RefreshTarget();
        if (_helpOperateBtn != null)
        {
            _helpOperateBtn.SetOnClickCallback(ClickOnHelpBtnCallBack);
        }
	}

	/// <summary>
	/// -------刷新目标--------
	/// </summary>
	public void RefreshTarget()
	{
        ResetContent();
        if (_taskID < 1)
            return;

        UEHostTask taskMan = UEGlobal.GetHostTaskMan();
        UETaskMan taskGlobalMan = UEGlobal.GetTaskMan();
        if (taskMan == null || taskGlobalMan == null)
        {
            return;
        }
        //优先check active task， 主界面有可能获取的是已经完成的任务
        bool isTaskFinish = taskMan.IsTaskComplete(_taskID);
        UETaskDef.UETask task = taskGlobalMan.GetTaskTempByID(_taskID);
        if (task != null)
        {
            if (Index < task.taskTargets.Count && _targetName != null)
            {
                _targetName.text = taskGlobalMan.GetTaskDesStringByID(task.taskTargets[Index].descriptID);
            }
        }

        if (isTaskFinish)
        {
            ShowFinishState(true);
        }
        else
        {
            UETaskDef.ActiveTask activeTask = taskMan.GetActiveTaskByID(_taskID);
            if (activeTask != null)
            {
                bool isFinished = activeTask.IsSubTargetFinished((uint)Index);
                if (isFinished)
                {
                    ShowFinishState(true);
                }
                else
                {
                    string resultContent = string.Empty; 
                    if(activeTask.GetTargetProgressDes(ref resultContent, Index))
                    {
                        _targetCount.text = resultContent;
                    }
                    ShowFinishState(false);
                    // The help button stays visible only for an unfinished target whose type
                    // supports a help operation.
                    if (!UETaskUtil.IsTaskTargetHelpOperation(task.taskTargets[Index]) && _helpOperateBtn != null)
                    {
                        _helpOperateBtn.Hide();
                    }
                }
            }
            else
            {
                // Without an active task record the target is shown as not done, with no progress
                // text and no help button.
                ShowFinishState(false);
                if (_helpOperateBtn != null)
                {
                    _helpOperateBtn.Hide();
                }
            }
        }
	}

    private void ShowFinishState(bool isFinished)
    {
        if (_doneObj != null)
        {
            _doneObj.SetActive(isFinished);
        }
        if (_todoObj != null)
        {
            _todoObj.SetActive(!isFinished);
        }
    }

    private void ResetContent()
    {
        if (_targetName != null)
        {
            _targetName.text = string.Empty;
        }
        if (_targetCount != null)
        {
            _targetCount.text = string.Empty;
        }
        if (_helpOperateBtn != null)
        {
            // Showing the button here on each refresh lets the branches below hide it again, so
            // its visibility always matches the current state.
            _helpOperateBtn.Show();
        }
    }

    private void ClickOnHelpBtnCallBack()
    {
        UETaskMan taskGlobalMan = UEGlobal.GetTaskMan();
        if (taskGlobalMan == null)
        {
            return;
        }
        // The help action uses the template target at this cell's Index in the stored task.
        UETaskDef.UETask.TaskTarget target = taskGlobalMan.GetTaskTargetTemp(_taskID, Index);
        UETaskUtil.HandleTaskTargetHelpOperation(target);
        DlgAdventureLevel adventureLevelDlg = UEGlobal.GetUIMan().GetDialog<DlgAdventureLevel>();
        DlgAdventureLevel.AdventureStarRank curRank = adventureLevelDlg ? adventureLevelDlg.GetCurRank() : DlgAdventureLevel.AdventureStarRank.Normal;
    }
}
