/*
 * Init stores the skill and sets each assigned widget from it; unassigned widgets are skipped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One talent in DlgSkillPassive: icon, level and a lock while it is not learned.
/// </summary>
public class DlgPassiveSkillCell : DlgGridCell
{
    public UESkillPassive SkillData;

    public UISprite _icon;
    public UILabel _lv;
    public GameObject _lockObj;

    public void Init(UESkillPassive skill)
    {
        SkillData = skill;
        // A null skill or an id of zero or below gives a blank icon, no level and no lock.
        bool has = skill != null && skill.GetSkillID() > 0;
        if (_icon != null)
        {
            UEUITools.SetSpriteName(_icon, has ? UESkill.GetIconName((uint)skill.GetSkillID()) : string.Empty);
        }
        if (_lv != null)
        {
            _lv.text = has && !skill.IsLocked() ? UIUtility.GetLevelText(skill.GetSkillLevel()) : string.Empty;
        }
        if (_lockObj != null)
        {
            // The lock shows only for a locked skill that is not an inherent one.
            _lockObj.SetActive(has && skill.IsLocked() && !skill.IsInHerentSkills());
        }
    }
}
