using System;
using System.Collections.Generic;
using UnityEngine;

public class UESkillRuneMan : UESkillRune.UESkillRuneMan
{
    // skills of the host's shortcut set that its level has unlocked
    private HashSet<int> mUnlockedSkills = new HashSet<int>();

    /// <summary>
    /// The host's shortcut set (SkillShortcut config) of its profession and a branch.
    /// </summary>
    public static SkillShortcutSet GetShortcutSet(int branch)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UEXmlConfigMan configMan = UEGlobal.GetXmlConfigMan();
        UESkillShortcutConfig config = configMan != null ? configMan.GetConfig<UESkillShortcutConfig>(UEXmlConfigMan.ConfigType.SkillShortcut) : null;
        return host != null && config != null ? config.GetSkillShortcutByProfessionAndBranch(host.Profession, branch) : null;
    }

    /// <summary>
    /// The skill a shortcut button casts in a branch: the rune skill the host activated on it,
    /// else the default skill of the button's first rune; 0 when the config has none.
    /// </summary>
    public int GetDefaultSkillID(int branch, int btnId)
    {
        int active = btnId > 0 ? GetActiveSkillID(btnId - 1) : 0;
        if (active > 0)
        {
            return active;
        }
        SkillShortcutSet set = GetShortcutSet(branch);
        SkillMacro macro = set != null ? set.GetSkillMacro(btnId) : null;
        if (macro == null)
        {
            return 0;
        }
        RuneSkill first = null;
        foreach (KeyValuePair<int, RuneSkill> kv in macro.runeSkillDic)
        {
            if (first == null || kv.Key < first.runePos)
            {
                first = kv.Value;
            }
        }
        return first != null ? first.defaultSkillId : 0;
    }

    /// <summary>
    /// The default skill of a button's rune 0 in a branch, whatever the host activated.
    /// </summary>
    public int GetBaseSkillID(int branch, int btnId)
    {
        SkillShortcutSet set = GetShortcutSet(branch);
        SkillMacro macro = set != null ? set.GetSkillMacro(btnId) : null;
        RuneSkill rune = macro != null ? macro.GetRuneSkill(0) : null;
        return rune != null ? rune.defaultSkillId : 0;
    }

    public bool Init()
    {
        // starts with no skills; the server sends the learned ones after entering the world
        return true;
    }

    /// <summary>
    /// The branch data came: the host's branch is known, so its unlocked skills are counted anew.
    /// </summary>
    public void OnCmdBranchData(UEGSS2CBranchData cmd)
    {
        UnlockSkills();
    }

    public void Tick(uint a0)
    {
        // no timed work: the skills change only on the server's commands
    }

    /// <summary>
    /// Counts the rune skills of the host's shortcut set whose unlock level the host reached.
    /// </summary>
    public void UnlockSkills()
    {
        mUnlockedSkills.Clear();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        SkillsMan skillMan = UEGlobal.GetSkillMan();
        SkillShortcutSet set = host != null ? GetShortcutSet(host.Branch) : null;
        if (set == null || skillMan == null)
        {
            return;
        }
        foreach (SkillMacro macro in set.skillMacroDic.Values)
        {
            foreach (RuneSkill rune in macro.runeSkillDic.Values)
            {
                SkillExpTypes.SKILL_ESSENCE essence = skillMan.GetEssence((uint)rune.defaultSkillId);
                SkillExpTypes.SKILL_LEARN learn = essence != null ? skillMan.GetLearn(essence.learn_id) : null;
                if (learn != null && learn.init_unlock_level <= host.Level)
                {
                    mUnlockedSkills.Add(rune.defaultSkillId);
                }
            }
        }
    }

    /// <summary>
    /// True when a skill the host's level unlocked is not learned yet.
    /// </summary>
    public bool HasUnlearnedSkill()
    {
        foreach (int id in mUnlockedSkills)
        {
            if (GetSkillLevel(id) <= 0)
            {
                return true;
            }
        }
        return false;
    }
}
