/*
 * Displays one servant skill. The SERVANT_SKILL overload hides the content for a null skill.
 * Otherwise it fills the name, level, icon and descriptions through the id-and-level overload,
 * then writes each summoned servant's points in that skill. DlgServantShapeDetail also calls the
 * id-and-level overload directly for its luck skills.
 */
using UnityEngine;

public class DlgServantSkillCell : DlgScrollCell
{
    public UILabel SkillName;

    /// <summary>
    /// 等级
    /// </summary>
    public UILabel SkillLv;

    public UILabel SkillPoint;

    public UISprite SkillIcon;

    public UILabel[] EachPoints;

    public GameObject ContentObj;

    public UILabel SkillDesc;

    public UILabel SkillCompDesc;

    public void InitSkill(UEHostServant.SERVANT_SKILL servantSkill)
    {
        // With no host servant, the method returns before touching ContentObj, so the previous
        // display is left as it was.
        if(UEGlobal.GetHostServant() == null)
        {
            return;
        }

        if (servantSkill == null)
        {
            if (ContentObj != null)
            {
                ContentObj.SetActive(false);
            }
            return;
        }

        if (ContentObj != null)
        {
            ContentObj.SetActive(true);
        }

        InitSkill(servantSkill.SkillID, servantSkill.GetSkillLevel());

        if (EachPoints != null)
        {
            for (int i = 0; i < EachPoints.Length; ++i)
            {
                // EachPoints index i matches summon position i. A position with no servant, or
                // with no points in this skill, shows "0".
                EachPoints[i].text = "0";

                UEHostServant.ServantItem item = UEGlobal.GetHostServant().GetSummonServant(i);
                
                if (item != null)
                {
                    UEHostServant.ServantItem.SkillPoint point = item.GetSkillPoint(servantSkill.SkillID);

                    if (point != null)
                    {
                        EachPoints[i].text = point.Point.ToString();
                    }
                }
            }
        }
    }

    public void InitSkill(uint skillID, int level)
    {
        string desc;
        string compDesc;
        string skillName;
        UEServantUitl.GetDesc((int)skillID, level, out desc, out compDesc, out skillName);

        if (SkillName != null)
        {
            SkillName.text = skillName;
        }

        if (SkillPoint != null)
        {
            // This label receives the level text, not a point count.
            SkillPoint.text = UIUtility.GetLevelText(level);
        }

        if (SkillIcon != null)
        {
            UEUITools.SetSpriteName(SkillIcon, UESkill.GetIconName(skillID));
        }

        if (SkillDesc != null)
        {
            SkillDesc.text = desc;
        }

        if (SkillCompDesc != null)
            SkillCompDesc.text = compDesc;
    }
}
