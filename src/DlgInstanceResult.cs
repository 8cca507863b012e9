using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgInstanceResult : DlgPanel
{
    public UILabel _counterLabel;

    public void SetCounterInfo(string timeStr)
    {
        if (_counterLabel != null)
        {
            _counterLabel.text = timeStr;
        }
    }

    public UILabel _nameLabel;
    public UILabel _timeLabel;
    // one star object a grade point (3 at most)
    public GameObject[] _stars;
    public GameObject _firstThreeStar;
    public DlgButton _leaveBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (_leaveBtn != null)
        {
            _leaveBtn.SetOnClickCallback(LeaveBtnOnClick);
        }
    }

    /// <summary>
    /// The victory page, opened with the result, closes with it.
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();
        UEGlobal.GetUIMan().CloseDialog<DlgDungeonVictory>();
    }

    /// <summary>
    /// The passed instance: its name, the stars of its grade, the time used and the first
    /// three-star mark.
    /// </summary>
    public void SetInfo(UEGSS2CInstanceGrade gradeCmd)
    {
        if (gradeCmd == null)
        {
            return;
        }
        DYNAMIC_INSTANCE_CONFIG config = UEDataUtil.GetDungeonConfig(gradeCmd.inst_id);
        UEDungeon dungeon = UEGlobal.GetDungeon();
        if (_nameLabel != null)
        {
            _nameLabel.text = config != null && dungeon != null ? dungeon.GetNameWithDiffculty(config) : string.Empty;
        }
        if (_timeLabel != null)
        {
            _timeLabel.text = UIUtility.FormatCounterTime(gradeCmd.used_time, 0);
        }
        if (_stars != null)
        {
            for (int i = 0; i < _stars.Length; i++)
            {
                if (_stars[i] != null)
                {
                    _stars[i].SetActive(i < gradeCmd.grade);
                }
            }
        }
        if (_firstThreeStar != null)
        {
            _firstThreeStar.SetActive(gradeCmd.is_first_3star != 0);
        }
    }

    /// <summary>
    /// Leaves the instance (the server takes the host back).
    /// </summary>
    public static void LeaveBtnOnClick()
    {
        UEC2SCmd.CmdLeaveInstance();
        UEGlobal.GetUIMan().CloseDialog<DlgInstanceResult>();
    }
}
