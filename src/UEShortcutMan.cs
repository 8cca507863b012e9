using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's shortcut bars: the normal skill bar, the bar of a changed shape, and the button of
/// the summoned servant's skill.
/// </summary>
public class UEShortcutMan
{
    static UEShortcutMan sInstance;

    private UEShortcutSet mNormalSet = new UEShortcutSet();
    private UEShortcutSet mChangedSet = new UEShortcutSet();

    public static UEShortcutMan Get()
    {
        if (sInstance == null)
        {
            sInstance = new UEShortcutMan();
        }
        return sInstance;
    }

    public UEShortcutSet GetNormalSCSet()
    {
        return mNormalSet;
    }

    public UEShortcutSet GetChangedSCSet()
    {
        return mChangedSet;
    }

    /// <summary>
    /// The first skill of the summoned servants; null with none summoned.
    /// </summary>
    public UEShortcutSkill GetServantShortCut()
    {
        UEHostServant servant = UEGlobal.GetHostServant();
        List<UEHostServant.SERVANT_SKILL> skills = servant != null ? servant.BuildSummonedSkillList() : null;
        if (skills != null)
        {
            for (int i = 0; i < skills.Count; i++)
            {
                if (skills[i] != null && skills[i].SkillID > 0)
                {
                    return new UEShortcutSkill(-1, (int)skills[i].SkillID, skills[i].Level);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Puts a skill shortcut on a button of the normal bar (kept when it has one).
    /// </summary>
    public void CreateNormalSkillShortcut(int index)
    {
        mNormalSet.GetShortcut(index, true);
    }
}
