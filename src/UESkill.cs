using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A skill the host knows: its id and level, with its data from the skill tables (SkillsMan).
/// </summary>
public class UESkill
{
    int mSkillID;
    int mBaseLevel;

    public UESkill(int skillID, int level = 0)
    {
        mSkillID = skillID;
        mBaseLevel = level;
    }

    /// <summary>
    /// A skill object for an id the skill tables know; null for an unknown id.
    /// </summary>
    public static UESkill CreateSkill(int skillID)
    {
        if (GetEssence(skillID) == null)
        {
            return null;
        }
        return new UESkill(skillID);
    }

    public static SkillExpTypes.SKILL_ESSENCE GetEssence(int skillID)
    {
        SkillsMan skillMan = UEGlobal.GetSkillMan();
        return skillMan != null ? skillMan.GetEssence((uint)skillID) : null;
    }

    public static string GetIconName(uint skillID)
    {
        // the skill atlas names each icon by the skill id
        return skillID.ToString();
    }

    public static void GetDesc(int skillID, int level, out string desc, out string compareDesc, out string skillName, out string levelText, out string nextDesc, out string nextCompareDesc, out bool hasNext, out string iconName, bool showNext = false)
    {
        // desc: what the skill does; compareDesc: its advanced (compare) effect; nextDesc and
        // nextCompareDesc: the same of the next level, hasNext whether there is one (only asked with
        // showNext). An unknown skill gives empty texts.
        UIDataSkill data = GetUIData(skillID);
        desc = data != null ? data.useDesc : string.Empty;
        compareDesc = data != null ? data.compDesc : string.Empty;
        skillName = data != null ? data.name : string.Empty;
        levelText = UIUtility.GetLevelText(level);
        hasNext = false;
        nextDesc = string.Empty;
        nextCompareDesc = string.Empty;
        if (showNext && data != null)
        {
            SkillsMan skillMan = UEGlobal.GetSkillMan();
            SkillExpTypes.SKILL_ESSENCE essence = GetEssence(skillID);
            SkillExpTypes.SKILL_LEARN learn = skillMan != null && essence != null ? skillMan.GetLearn(essence.learn_id) : null;
            hasNext = learn != null && learn.upgradeMoney != null && level < learn.upgradeMoney.Length;
            if (hasNext)
            {
                nextDesc = data.useDesc;
                nextCompareDesc = data.compDesc;
            }
        }
        iconName = GetIconName((uint)skillID);
    }

    // the skill's texts (name, descriptions, position) from the UI data
    static UIDataSkill GetUIData(int skillID)
    {
        UIDataMan dataMan = UEGlobal.GetUIDataMan();
        return dataMan != null ? dataMan.GetData(UIDataType.Skill, skillID) as UIDataSkill : null;
    }

    public int GetSkillID()
    {
        return mSkillID;
    }

    public int GetBaseLevel()
    {
        return mBaseLevel;
    }

    public void SetBaseLevel(byte level)
    {
        mBaseLevel = level;
    }

    public SkillExpTypes.SKILL_ESSENCE GetEssence()
    {
        return GetEssence(mSkillID);
    }

    public string GetIconName()
    {
        return GetIconName((uint)mSkillID);
    }

    /// <summary>
    /// The process (one stage of the cast) at an index of the essence's process list; null when
    /// out of range.
    /// </summary>
    public SkillExpTypes.SKILL_PROCESS GetProcessByIndex(int index)
    {
        SkillExpTypes.SKILL_ESSENCE essence = GetEssence();
        if (essence == null || essence.process_id == null || index < 0 || index >= essence.process_id.Length)
        {
            return null;
        }
        return UEGlobal.GetSkillMan().GetProcess(essence.process_id[index]);
    }

    /// <summary>
    /// Milliseconds the process's action plays; 0 (its own length) for no such process.
    /// </summary>
    public int GetActTime(int processIndex)
    {
        SkillExpTypes.SKILL_PROCESS process = GetProcessByIndex(processIndex);
        return process != null ? process.act_time : 0;
    }

    public string GetServantActName(int processIndex)
    {
        SkillExpTypes.SKILL_PROCESS process = GetProcessByIndex(processIndex);
        return process != null ? process.servant_act : string.Empty;
    }

    // the servant's and the follower's actions play as long as the caster's
    public int GetServantActTime(int processIndex)
    {
        return GetActTime(processIndex);
    }

    public GNETSKILL.SKILL_SELECT_TYPE GetSelectType()
    {
        SkillExpTypes.SKILL_ESSENCE essence = GetEssence();
        return essence != null ? (GNETSKILL.SKILL_SELECT_TYPE)essence.select_type : 0;
    }

    public string GetFollowingActName(int processIndex)
    {
        SkillExpTypes.SKILL_PROCESS process = GetProcessByIndex(processIndex);
        return process != null ? process.following_act : string.Empty;
    }

    public int GetFollowingActTime(int processIndex)
    {
        return GetActTime(processIndex);
    }

    public string GetActName(int processIndex)
    {
        SkillExpTypes.SKILL_PROCESS process = GetProcessByIndex(processIndex);
        return process != null ? process.GetName() : string.Empty;
    }

    public void GetDesc(out string outline, out string terminus, out string name, out string typeName, out string action, out string pos, out bool isPassive, out string mastery)
    {
        UIDataSkill data = GetUIData(mSkillID);
        outline = data != null ? data.useDesc : string.Empty;
        terminus = data != null ? data.useDescDetail : string.Empty;
        name = data != null ? data.name : string.Empty;
        typeName = data != null ? data.attackType : string.Empty;
        action = data != null ? data.actionName : string.Empty;
        pos = data != null ? data.postion : string.Empty;
        isPassive = !InPositiveClass();
        mastery = data != null ? data.compDesc : string.Empty;
    }

    public bool InPositiveClass()
    {
        // active skills: every kind but the passive one (SkillsMan.IsPassiveSkill)
        SkillsMan skillMan = UEGlobal.GetSkillMan();
        return GetEssence() != null && !skillMan.IsPassiveSkill((uint)mSkillID);
    }

    public bool ReadyToCast()
    {
        // learned, and its cool-down (if it has one) has run out
        SkillExpTypes.SKILL_ESSENCE essence = GetEssence();
        if (essence == null || mBaseLevel <= 0)
        {
            return false;
        }
        UEHostCoolTime coolTime = UEGlobal.GetCoolTimeMan();
        UEHostCoolTime.CoolTime ct = coolTime != null ? coolTime.GetCoolTime(essence.cooldown_id) : null;
        return ct == null || ct.CurTime <= 0;
    }
}
