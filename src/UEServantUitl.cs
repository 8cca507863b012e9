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
    public static long GetAddExp(UEServantDef.ExpStoneType a0)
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

    public static IComparer<UEHostServant.ServantItem>? ServantItemAttackCampare;
    public static IComparer<UEHostServant.ServantItem>? ServantItemAttackCampareForSummon;
    public static IComparer<UEHostServant.ServantItem>? ServantItemDefaultCampare;
    public static IComparer<UEHostServant.ServantItem>? ServantItemDefenceCampare;
    public static IComparer<UEHostServant.ServantItem>? ServantItemDefenceCampareForSummon;
    public static IComparer<UEHostServant.ServantItem>? ServantItemFightPowerCampare;
    public static IComparer<UEHostServant.ServantItem>? ServantItemFightPowerCampareForSummon;
    public static IComparer<UEHostServant.ServantItem>? ServantItemHPCampare;
    public static IComparer<UEHostServant.ServantItem>? ServantItemHPCampareForSummon;
    public static IComparer<UEHostServant.ServantItem>? ServantItemStarNumCampare;
    public static IComparer<UEHostServant.ServantItem>? ServantItemStarNumCampareForSummon;
}
