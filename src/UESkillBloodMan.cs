using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's blood (perfusion) skills: the level of each passive skill the server sent, the
/// spare blood skill points and the perfusion state it reports.
/// </summary>
public class UESkillBloodMan
{
    private Dictionary<int, int> mSkillLevels = new Dictionary<int, int>();

    /// <summary>
    /// Blood skill points not yet spent, as the server last reported them.
    /// </summary>
    public int SpareSkill { get; private set; }

    /// <summary>
    /// The perfusion state (current and chosen skill type, perfusion value); null until sent.
    /// </summary>
    public UEGSS2CBloodPerfusionInfo PerfusionInfo { get; set; }

    /// <summary>
    /// The perfusion addon of each blood skill type.
    /// </summary>
    public int[] PerfusionAddons { get; set; }

    public bool Init()
    {
        // starts with no skills; the server sends the learned ones after entering the world
        return true;
    }

    /// <summary>
    /// A full resync: the passive skills of the host's skill data (the kind blood skills are).
    /// </summary>
    public void InitSkillMap(UEGSS2CHostSkillData.SkillData[] skills)
    {
        mSkillLevels.Clear();
        SkillsMan skillMan = UEGlobal.GetSkillMan();
        for (int i = 0; skills != null && i < skills.Length; i++)
        {
            if (skillMan != null && skillMan.IsPassiveSkill((uint)skills[i].idSkill))
            {
                mSkillLevels[skills[i].idSkill] = skills[i].level;
            }
        }
    }

    public void InitSpareSkill(int spareSkill)
    {
        SpareSkill = spareSkill;
    }

    public void LearnSkillRe(int skillId, int level)
    {
        mSkillLevels[skillId] = level;
    }

    public int GetSkillLevel(int skillId)
    {
        int level;
        return mSkillLevels.TryGetValue(skillId, out level) ? level : 0;
    }

    public void Tick(uint deltaTime)
    {
        // no timed work: the skills change only on the server's commands
    }
}
