using System;
using System.Collections.Generic;
using UnityEngine;

public static class UEServantUitl
{
    public static bool CheckCanActiveServant()
    {
        throw new NotImplementedException();
    }

    public static bool CheckCanUpgradeServant()
    {
        throw new NotImplementedException();
    }

    public static float DefaultRateFactor = 1f;
    public static int GetAddExp(UEServantDef.ExpStoneType a0)
    {
        throw new NotImplementedException();
    }

    public static void GetDesc(int a0, int a1, out string a2, out string a3, out string a4)
    {
        throw new NotImplementedException();
    }

    public static int GetServantExpStoneCount(UEServantDef.ExpStoneType a0)
    {
        throw new NotImplementedException();
    }

    public static uint GetServantExpStoneID(UEServantDef.ExpStoneType a0)
    {
        throw new NotImplementedException();
    }

    public static int GetServantItemFightPower(int a0, int a1, int a2, int a3)
    {
        throw new NotImplementedException();
    }

    public static int GetServantItemProp(int a0, float a1, float a2, int a3, int a4)
    {
        throw new NotImplementedException();
    }

    public static int GetSkillLevel(int a0)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Higher starnum first.
    /// </summary>
    public static int ServantItemStarNumCampare(UEHostServant.ServantItem a, UEHostServant.ServantItem b)
    {
        return b.GetShowStarNum().CompareTo(a.GetShowStarNum());
    }

    public static int ServantItemStarNumCampareForSummon(UEHostServant.ServantItem a, UEHostServant.ServantItem b)
    {
        throw new NotImplementedException();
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
        throw new NotImplementedException();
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
        throw new NotImplementedException();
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
        throw new NotImplementedException();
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
        throw new NotImplementedException();
    }

    public static int ServantItemDefaultCampare(UEHostServant.ServantItem a, UEHostServant.ServantItem b)
    {
        throw new NotImplementedException();
    }
}
