/*
 * A grid cell that asks whether to accept a newly received task. Init stores the task id and a
 * caller-supplied callback, fills the label with the task's name, and wires the yes and no
 * buttons. Either button reports the stored id back through the callback, with true for yes and
 * false for no.
 */
using System;

public class DlgNewTaskNotifyCell : DlgGridCell
{
    public UILabel _content;
    public DlgButton _yesBtn;
    public DlgButton _noBtn;

    private Action<UInt32, bool> _btnCallBack;
    private UInt32 _taskId;

	/// <summary>
	/// ResetUI runs first so that a reused cell never keeps the previous task's text when the task
	/// template or the task manager is missing.
	/// </summary>
	public void Init(UInt32 taskId, Action<UInt32, bool> callBack)
    {
        ResetUI();

        _taskId = taskId;
        _btnCallBack = callBack;

        UETaskMan taskMan = UEGlobal.GetTaskMan();
        if (taskMan != null)
        {
            UETaskDef.UETask task = taskMan.GetTaskTempByID(taskId);

            if (task != null && _content != null)
            {
                string taskName = taskMan.GetTaskNameStringByID(task.taskName, taskId);
                // The localized format string gets the task name as its {0} argument.
                _content.text = String.Format(UEGlobal.GetString("TASK_NEW_RECEIVE_NOTIFY"), taskName);
            }
        }

        if (_yesBtn != null)
    	{
    	    _yesBtn.SetOnClickCallback(ClickYesBtnCallBack);
    	}

    	if (_noBtn != null)
    	{
    	    _noBtn.SetOnClickCallback(ClickNoBtnCallBack);
    	}
	}

    private void ClickYesBtnCallBack()
    {
        if (_btnCallBack != null)
        {
            this._btnCallBack(_taskId, true);
        }
    }

    private void ClickNoBtnCallBack()
    {
        if (_btnCallBack != null)
        {
            this._btnCallBack(_taskId, false);
        }
    }

    private void ResetUI()
    {
        if (_content != null)
        {
            _content.text = string.Empty;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Dropping the callback here keeps a destroyed cell from calling back into its owner.
        _btnCallBack = null;
    }
}
