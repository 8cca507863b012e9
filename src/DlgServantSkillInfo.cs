/*
 * A hover panel for one servant skill. Init looks up the skill's name and two descriptions for its
 * current level, fills the labels, and appends the skill id to the name through
 * UIUtility.AppendDebugID. GetServantSkillUIData searches the servant skill UI data by tid.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class DlgServantSkillInfo : DlgCommonHover
{
    public UILabel SkillName;

    public UILabel Lv;

    public UILabel SkillDesc;

    public UILabel SkillDescNext;

    protected UEHostServant.SERVANT_SKILL mServantSkill;

    public void Init(UEHostServant.SERVANT_SKILL servantSkill)
    {
        // A null skill leaves the labels and mServantSkill unchanged.
        if (servantSkill == null)
        {
            return;
        }

        string desc;
        string compDesc;
        string skillName;
        UEServantUitl.GetDesc((int)servantSkill.SkillID, servantSkill.GetSkillLevel(), out desc, out compDesc, out skillName);
        mServantSkill = servantSkill;
        if (SkillName != null)
        {
            SkillName.text = skillName;

            if (mServantSkill != null)
            {
                UIUtility.AppendDebugID(SkillName, mServantSkill.SkillID);
            }
        }

        if (Lv != null)
        {
            Lv.text = UIUtility.GetLevelText(servantSkill.GetSkillLevel());
        }

        if (SkillDesc != null)
        {
            SkillDesc.text = desc;
        }

        if (SkillDescNext != null)
        {
            SkillDescNext.text = compDesc;
        }
    }

    public UIDataServantSkill GetServantSkillUIData(uint skillID)
    {
        // A linear scan that returns the first entry whose tid equals skillID, or null when the
        // list is empty or nothing matches.
        List<UIDataServantSkill> allSkills = UIDataUtil.GetLstServantSkill();

        for (int i = 0; i < allSkills.Count; i++)
        {
            if (allSkills[i].tid == skillID)
            {
                return allSkills[i];
            }
        }
        
        return null;
    }
}
