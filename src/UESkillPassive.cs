using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One passive (talent) skill slot of the host: its config from the profession and the level the
/// server gave it (0 while locked). Costs and the unlock level come from the skill's learn record.
/// </summary>
public class UESkillPassive
{
    CHARACTER_CLASS_CONFIG.PASSIVE_SKILL mConfig;
    int mLevel;

    public UESkillPassive(CHARACTER_CLASS_CONFIG.PASSIVE_SKILL config)
    {
        mConfig = config;
    }

    // the learn record of the skill (unlock level, costs by level); null when the tables lack it
    SkillExpTypes.SKILL_LEARN GetLearn()
    {
        SkillsMan skillMan = UEGlobal.GetSkillMan();
        SkillExpTypes.SKILL_ESSENCE essence = UESkill.GetEssence(GetSkillID());
        return skillMan != null && essence != null ? skillMan.GetLearn(essence.learn_id) : null;
    }

    // the cost of the next level: entry i is paid to go from level i to level i + 1; 0 past the end
    int GetNextLevelCost(int[] costs)
    {
        return costs != null && mLevel >= 0 && mLevel < costs.Length ? costs[mLevel] : 0;
    }

    /// <summary>
    /// True when the player may unlock it now (level reached, premise skill high enough) or raise
    /// it (under its limit and under the player's level).
    /// </summary>
    public bool CanUnlockOrUpgrade()
    {
        if (GetSkillID() <= 0 || IsInHerentSkills())
        {
            return false;
        }
        int hostLevel = UEGlobal.GetHostPlayerLevel();
        if (hostLevel < GetUnlockLevel())
        {
            return false;
        }
        if (IsLocked())
        {
            return GetNeedPreSkillLevel() <= GetPreSkillLevel();
        }
        return mLevel < GetMaxLevelLimit() && mLevel < hostLevel;
    }

    public void GetDesc(out string desc, out string compareDesc, out string skillName, out string levelText, out string nextDesc, out string nextCompareDesc, out bool hasNext, out string iconName)
    {
        UESkill.GetDesc(GetSkillID(), mLevel, out desc, out compareDesc, out skillName, out levelText, out nextDesc, out nextCompareDesc, out hasNext, out iconName, true);
    }

    /// <summary>
    /// The highest level the skill may reach now: the levels its learn record prices, and, for a
    /// skill tied to an active skill, that skill's level plus the allowed enhancement.
    /// </summary>
    public int GetMaxLevelLimit()
    {
        SkillExpTypes.SKILL_LEARN learn = GetLearn();
        int limit = learn != null && learn.upgradeMoney != null ? learn.upgradeMoney.Length : UEGlobal.GetHostPlayerLevel();
        if (mConfig != null && mConfig.related_skill_id > 0)
        {
            UEHostUserSkill userSkill = UEGlobal.GetHostUserSkill();
            int related = userSkill != null ? userSkill.GetSkillLevel(mConfig.related_skill_id) : 0;
            limit = Math.Min(limit, related + mConfig.related_skill_enhance_lvl);
        }
        return limit;
    }

    public int GetNeedPreSkillLevel()
    {
        return mConfig != null ? mConfig.premise_skill_level : -1;
    }

    /// <summary>
    /// The level the host has of the premise skill (another talent or an active skill); 0 when
    /// there is none or it is not learned.
    /// </summary>
    public int GetPreSkillLevel()
    {
        if (mConfig == null || mConfig.premise_skill_id <= 0)
        {
            return 0;
        }
        UEPassiveSkillMan passiveMan = UEGlobal.GetPassiveSkillMan();
        if (passiveMan != null && passiveMan.GetSkillByID(mConfig.premise_skill_id) != null)
        {
            return passiveMan.GetSkillLevel(mConfig.premise_skill_id);
        }
        UEHostUserSkill userSkill = UEGlobal.GetHostUserSkill();
        return userSkill != null ? userSkill.GetSkillLevel(mConfig.premise_skill_id) : 0;
    }

    public int GetSkillID()
    {
        return mConfig != null ? mConfig.skill_id : 0;
    }

    public int GetSkillLevel()
    {
        return mLevel;
    }

    public int GetUnlockLevel()
    {
        SkillExpTypes.SKILL_LEARN learn = GetLearn();
        return learn != null ? learn.init_unlock_level : 0;
    }

    public int GetUpgradeCostLeagueContribute()
    {
        SkillExpTypes.SKILL_LEARN learn = GetLearn();
        return learn != null ? GetNextLevelCost(learn.upgradeContribute) : 0;
    }

    public long GetUpgradeCostMoney()
    {
        SkillExpTypes.SKILL_LEARN learn = GetLearn();
        return learn != null ? GetNextLevelCost(learn.upgradeMoney) : 0;
    }

    public bool IsInHerentSkills()
    {
        UEPassiveSkillMan passiveMan = UEGlobal.GetPassiveSkillMan();
        return passiveMan != null && passiveMan.IsInHerentSkills(GetSkillID());
    }

    public bool IsLocked()
    {
        return mLevel <= 0;
    }

    public void SetSkillLevel(int level)
    {
        mLevel = level;
    }
}
