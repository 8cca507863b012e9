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
        throw new NotImplementedException();
    }

    public static void GetDesc(int skillID, int level, out string desc, out string part1, out string part2, out string part3, out string part4, out string part5, out bool flag, out string part6, bool showNext = false)
    {
        throw new NotImplementedException();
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

    public int GetActTime(int processIndex)
    {
        throw new NotImplementedException();
    }

    public string GetServantActName(int processIndex)
    {
        throw new NotImplementedException();
    }

    public int GetServantActTime(int processIndex)
    {
        throw new NotImplementedException();
    }

    public GNETSKILL.SKILL_SELECT_TYPE GetSelectType()
    {
        throw new NotImplementedException();
    }

    public string GetFollowingActName(int processIndex)
    {
        throw new NotImplementedException();
    }

    public int GetFollowingActTime(int processIndex)
    {
        throw new NotImplementedException();
    }

    public string GetActName(int processIndex)
    {
        throw new NotImplementedException();
    }

    public void GetDesc(out string outline, out string terminus, out string name, out string typeName, out string action, out string pos, out bool isPassive, out string mastery)
    {
        throw new NotImplementedException();
    }

    public bool InPositiveClass()
    {
        throw new NotImplementedException();
    }

    public bool ReadyToCast()
    {
        throw new NotImplementedException();
    }
}
