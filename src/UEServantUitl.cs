using System;
using System.Collections.Generic;
using UnityEngine;

public static class UEServantUitl
{
    public static bool CheckCanActiveServant()
    {
        // some servant has the stones to be activated
        UEHostServant servant = UEGlobal.GetHostServant();
        return servant != null && servant.GetCanActiveServants().Count > 0;
    }

    public static bool CheckCanUpgradeServant()
    {
        // some active servant has the stones for its next star
        UEHostServant servant = UEGlobal.GetHostServant();
        return servant != null && servant.GetCanUpgradeServants().Count > 0;
    }

    public static float DefaultRateFactor = 1f;
    public static int GetAddExp(UEServantDef.ExpStoneType stoneType)
    {
        // the experience one stone of the kind gives (servant common config); 0 when unknown
        SERVANT_COMMNON_CONFIG conf = UEDataUtil.GetServantCommonConfig();
        int index = (int)stoneType;
        return conf != null && conf.exp_stone_exps != null && index >= 0 && index < conf.exp_stone_exps.Length ? conf.exp_stone_exps[index] : 0;
    }

    public static void GetDesc(int skillId, int skillLevel, out string skillDesc, out string compDesc, out string skillName)
    {
        // a servant skill's description, its advanced effect and its name (servant skill table);
        // empty for an unknown skill
        skillDesc = string.Empty;
        compDesc = string.Empty;
        skillName = string.Empty;
        List<UIDataServantSkill> skills = UIDataUtil.GetLstServantSkill();
        for (int i = 0; skills != null && i < skills.Count; i++)
        {
            if (skills[i] != null && skills[i].tid == skillId)
            {
                skillDesc = skills[i].useDesc;
                compDesc = skills[i].compDesc;
                skillName = skills[i].name;
                return;
            }
        }
    }

    public static int GetServantExpStoneCount(UEServantDef.ExpStoneType stoneType)
    {
        UEHostPackSet pack = UEGlobal.GetHostPackSet();
        uint tid = GetServantExpStoneID(stoneType);
        return pack != null && tid > 0 ? pack.GetItemNum(tid, true) : 0;
    }

    public static uint GetServantExpStoneID(UEServantDef.ExpStoneType stoneType)
    {
        SERVANT_COMMNON_CONFIG conf = UEDataUtil.GetServantCommonConfig();
        int index = (int)stoneType;
        return conf != null && conf.exp_stone_ids != null && index >= 0 && index < conf.exp_stone_ids.Length ? conf.exp_stone_ids[index] : 0;
    }

    public static int GetServantItemFightPower(int skillFightPower, int attack, int defence, int hp)
    {
        // skill fight power plus attack, defence and hp, one point each
        return skillFightPower + attack + defence + hp;
    }

    public static int GetServantItemProp(int initValue, float rateFactor, float growPerLevel, int level, int starNum)
    {
        // init value grown by level (grow per level above 1), scaled by the rate factor and a
        // tenth more per star
        float value = (initValue + growPerLevel * Math.Max(0, level - 1)) * rateFactor * (1f + 0.1f * Math.Max(0, starNum));
        return Mathf.FloorToInt(value);
    }

    public static int GetSkillLevel(int starNum)
    {
        // a servant's skills are as many levels as its stars
        return Math.Max(0, starNum);
    }

    /// <summary>
    /// Higher starnum first.
    /// </summary>
    public static int ServantItemStarNumCampare(UEHostServant.ServantItem a, UEHostServant.ServantItem b)
    {
        return b.GetShowStarNum().CompareTo(a.GetShowStarNum());
    }

    // the summon view: summoned servants first, then active ones
    static int CompareSummoned(UEHostServant.ServantItem a, UEHostServant.ServantItem b)
    {
        if (a.IsSummoned() != b.IsSummoned())
        {
            return a.IsSummoned() ? -1 : 1;
        }
        if (a.Actived != b.Actived)
        {
            return a.Actived ? -1 : 1;
        }
        return 0;
    }

    public static int ServantItemStarNumCampareForSummon(UEHostServant.ServantItem a, UEHostServant.ServantItem b)
    {
        int r = CompareSummoned(a, b);
        return r != 0 ? r : ServantItemStarNumCampare(a, b);
    }

    /// <summary>
    /// Higher fightpower first.
    /// </summary>
    public static int ServantItemFightPowerCampare(UEHostServant.ServantItem a, UEHostServant.ServantItem b)
    {
        return b.GetShowFightPower().CompareTo(a.GetShowFightPower());
    }

    public static int ServantItemFightPowerCampareForSummon(UEHostServant.ServantItem a, UEHostServant.ServantItem b)
    {
        int r = CompareSummoned(a, b);
        return r != 0 ? r : ServantItemFightPowerCampare(a, b);
    }

    /// <summary>
    /// Higher attack first.
    /// </summary>
    public static int ServantItemAttackCampare(UEHostServant.ServantItem a, UEHostServant.ServantItem b)
    {
        return b.GetShowAttack().CompareTo(a.GetShowAttack());
    }

    public static int ServantItemAttackCampareForSummon(UEHostServant.ServantItem a, UEHostServant.ServantItem b)
    {
        int r = CompareSummoned(a, b);
        return r != 0 ? r : ServantItemAttackCampare(a, b);
    }

    /// <summary>
    /// Higher defence first.
    /// </summary>
    public static int ServantItemDefenceCampare(UEHostServant.ServantItem a, UEHostServant.ServantItem b)
    {
        return b.GetShowDefence().CompareTo(a.GetShowDefence());
    }

    public static int ServantItemDefenceCampareForSummon(UEHostServant.ServantItem a, UEHostServant.ServantItem b)
    {
        int r = CompareSummoned(a, b);
        return r != 0 ? r : ServantItemDefenceCampare(a, b);
    }

    /// <summary>
    /// Higher hp first.
    /// </summary>
    public static int ServantItemHPCampare(UEHostServant.ServantItem a, UEHostServant.ServantItem b)
    {
        return b.GetShowHP().CompareTo(a.GetShowHP());
    }

    public static int ServantItemHPCampareForSummon(UEHostServant.ServantItem a, UEHostServant.ServantItem b)
    {
        int r = CompareSummoned(a, b);
        return r != 0 ? r : ServantItemHPCampare(a, b);
    }

    public static int ServantItemDefaultCampare(UEHostServant.ServantItem a, UEHostServant.ServantItem b)
    {
        // active ones first, then more stars, then the lower id
        if (a.Actived != b.Actived)
        {
            return a.Actived ? -1 : 1;
        }
        int r = ServantItemStarNumCampare(a, b);
        return r != 0 ? r : a.GetID().CompareTo(b.GetID());
    }
}
