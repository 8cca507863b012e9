/*
 * Displays one task row from a FeederTaskParam and passes its button clicks to the callback
 * supplied by the owning list. Init stores the index, data and callback and redraws. The redraw
 * first clears the labels and hides the buttons and reward slots, so a reused cell does not keep
 * the previous task's text or buttons. It then applies the white or gold styling and the help or
 * claim button for state 0 or 1.
 */
using System;
using UnityEngine;
using UEngine;

public class DlgFeederTaskCell : DlgScrollCell
{
    public UILabel _name;
    public UILabel _des;
    public DlgAwardCell _award1;
    public DlgAwardCell _award2;
    public DlgButton _moreInfoBtn;
    public DlgButton _getAwardBtn;

    public GameObject _frameWhite;
    public GameObject _frameGold;
    public GameObject _bgGold;

    public UILabel _scoreState;

	public GameObject MainTaskObj;
	public GameObject OtherTaskObj;

    /// <summary>
    /// Set by Init; ClickBtnCallBack calls it with the current _data.
    /// </summary>
    private System.Action<DlgFeederTask.FeederTaskParam> _clickBtnCallBack;
    private DlgFeederTask.FeederTaskParam _data;

    public void Init(int index,DlgFeederTask.FeederTaskParam data,System.Action<DlgFeederTask.FeederTaskParam> callBack)
    {
        Index = index;
        _data = data;
        _clickBtnCallBack = callBack;
        RefreshUI();
    }

    private void RefreshUI()
    {
        if(_data == null)
        {
            return;
        }
        ResetUI();
        _name.text = _data.name;
        if(!string.IsNullOrEmpty(_data.des))
        { 
            _des.text = _data.des;
        }
        // Score text such as 3/10 appears only when maxScore is positive; otherwise ResetUI leaves
        // it empty.
        if (_data.maxScore > 0)
        {
            _scoreState.text = _data.curScore.ToString() + "/" + _data.maxScore.ToString();
        }
        // Only the first two of the param's three reward slots are displayed.
        if (_award1 != null)
        { 
            _award1.InitAward(_data.awardType1, _data.awardCount1, (uint)_data.awardID1);
        }
        if (_award2 != null)
        { 
            _award2.InitAward(_data.awardType2, _data.awardCount2, (uint)_data.awardID2);
        }
        switch (_data.state)
        {
            case 0:
                _frameWhite.SetActive(true);
                _frameGold.SetActive(false);
                _bgGold.SetActive(false);
                // The more-info button appears only for tasks that have a help operation. Both
                // buttons route to the same ClickBtnCallBack, and the owning list decides by state
                // what to do.
                if (UETaskUtil.IsTaskHaveHelpOperation(_data.taskID))
                {
                    _moreInfoBtn.Show();
                    _moreInfoBtn.SetOnClickCallback(ClickBtnCallBack);
                }
                break;
            case 1:
                _frameWhite.SetActive(false);
                _frameGold.SetActive(true);
                _bgGold.SetActive(true);
                _getAwardBtn.Show();
                _getAwardBtn.SetOnClickCallback(ClickBtnCallBack);
                break;
        }
		// IsMainTask is evaluated on each redraw, so the main and other markers follow the current
		// main task.
		if (MainTaskObj != null) {
			MainTaskObj.SetActive(_data.IsMainTask ());			
		}
		if (OtherTaskObj != null) {
			OtherTaskObj.SetActive(!_data.IsMainTask ());			
		}
    }

    private void ClickBtnCallBack()
    {
        if (_clickBtnCallBack != null)
        {
            _clickBtnCallBack(_data);
        }
    }

    private void ResetUI()
    {
        _moreInfoBtn.Hide();
        _getAwardBtn.Hide();
        _name.text = string.Empty;
        if (_award1 != null)
        {
            _award1.Hide();
        }
        if (_award2 != null)
        {
            _award2.Hide();
        }
        _des.text = string.Empty;
        _scoreState.text = string.Empty;
    }

    /// <summary>
    /// Shows the item hover for the first reward's ID, cast to uint.
    /// </summary>
    private void ClickAwardItemCallBack1()
    {
        if (_data == null)
        {
            return;
        }
        UIUtility.ShowIvtrItemHover((uint)_data.awardID1, DlgEquipHover.From.Other);
    }

    private void ClickAwardItemCallBack2()
    {
        if (_data == null)
        {
            return;
        }
        UIUtility.ShowIvtrItemHover((uint)_data.awardID2, DlgEquipHover.From.Other);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _clickBtnCallBack = null;
    }
}
