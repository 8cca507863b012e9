using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A skill button: it casts the skill its button holds in the host's branch (the rune skill
/// activated on it, else its default), once the host learned it. A fixed skill id (the servant's
/// skill) may be given instead.
/// </summary>
public class UEShortcutSkill : UEShortcutBase
{
    int mBtnId;
    int mSkillId;
    int mSkillLevel;

    public UEShortcutSkill(int btnId, int skillId = 0, int skillLevel = 0)
    {
        mBtnId = btnId;
        mSkillId = skillId;
        mSkillLevel = skillLevel;
    }

    public int GetBtnID()
    {
        return mBtnId;
    }

    // the skill id the button holds now; 0 when none
    int GetSkillID()
    {
        if (mSkillId > 0)
        {
            return mSkillId;
        }
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UESkillRuneMan runeMan = UEGlobal.GetSkillRuneMan();
        return host != null && runeMan != null ? runeMan.GetDefaultSkillID(host.Branch, mBtnId) : 0;
    }

    /// <summary>
    /// Casts the button's skill (the host dismounts first when riding).
    /// </summary>
    public void Execute(bool showHint, bool byHost)
    {
        UESkill skill = GetSkill();
        if (skill != null)
        {
            UEGlobal.ApplySkillShortcut(skill.GetSkillID(), showHint);
        }
    }

    /// <summary>
    /// The learned skill on the button; null when it holds none or the host has not learned it.
    /// </summary>
    public UESkill GetSkill()
    {
        if (mSkillId > 0)
        {
            UESkill fixedSkill = UESkill.CreateSkill(mSkillId);
            if (fixedSkill != null)
            {
                fixedSkill.SetBaseLevel((byte)mSkillLevel);
            }
            return fixedSkill;
        }
        int id = GetSkillID();
        UEHostUserSkill userSkill = UEGlobal.GetHostUserSkill();
        return id > 0 && userSkill != null ? userSkill.GetSkill(id) : null;
    }

    /// <summary>
    /// True while the button holds the default skill of its rune 0 (no other rune activated).
    /// </summary>
    public bool IsCurrentSkillDefault()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UESkillRuneMan runeMan = UEGlobal.GetSkillRuneMan();
        if (mSkillId > 0 || host == null || runeMan == null)
        {
            return false;
        }
        return GetSkillID() == runeMan.GetBaseSkillID(host.Branch, mBtnId);
    }
}
