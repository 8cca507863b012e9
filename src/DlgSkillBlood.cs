using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The blood skill panel: the spare blood skill points and the skill last raised.
/// </summary>
public class DlgSkillBlood : DlgPanel
{
    public UILabel _spareNum;       // blood skill points left
    public UILabel _lastSkill;      // name and level of the skill last raised
    public string _effectPath;

    private int mLastSkillId;

    public override void OnShow()
    {
        base.OnShow();
        UpdateShow();
    }

    public void PlayUpgradeEffect(object skill_id)
    {
        mLastSkillId = skill_id != null ? Convert.ToInt32(skill_id) : 0;
        if (!string.IsNullOrEmpty(_effectPath))
        {
            UEGlobal.AddUIEffect(_effectPath, transform);
        }
    }

    public void UpdateShow()
    {
        UESkillBloodMan bloodMan = UEGlobal.GetSkillBloodMan();
        if (bloodMan == null)
        {
            return;
        }
        if (_spareNum != null)
        {
            _spareNum.text = bloodMan.SpareSkill.ToString();
        }
        if (_lastSkill != null && mLastSkillId > 0)
        {
            string desc, compare, name, level, nextDesc, nextCompare, icon;
            bool hasNext;
            UESkill.GetDesc(mLastSkillId, bloodMan.GetSkillLevel(mLastSkillId), out desc, out compare, out name, out level, out nextDesc, out nextCompare, out hasNext, out icon);
            _lastSkill.text = name + " " + level;
        }
    }
}
