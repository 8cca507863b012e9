/*
 * Static helpers for welfare code. They convert server-open, role-creation and server-merge stamps
 * into server dates, decide whether the welfare package dialog should open this login, and build
 * the welfare subclass for a type. The pop decision combines a once-per-login flag with a stored
 * daily preference that is reset to the client default on a new day. PopDlgWelfarePackage reads
 * that decision and sets the per-login flag after opening the dialog, so later calls in the same
 * login do nothing.
 */
using System;
using GNET.Rpcdata;

public class UEWelfareUtil
{
    public static DateTime GetServerOpenDateTime()
    {
        // Each date helper returns a default DateTime when the game object is missing, or, for
        // role creation, when the role info is missing.
        DateTime dt = new DateTime();
        if (UEGlobal.GetGame() != null)
        {
            dt = UEGlobal.GetGame().GetServDateTime(UEGlobal.GetGame().GetServOpenStampTime());
        }
        return dt;
    }

    public static DateTime GetRoleCreateDateTime()
    {
        DateTime dt = new DateTime();
        NetRoleInfo roleInfo = UELogin.Get().GetRoleInfo(UEGlobal.GetHostPlayerID());
        if (roleInfo != null && UEGlobal.GetGame() != null)
        {
            dt = UEGlobal.GetGame().GetServDateTime(roleInfo.create_time);
        }
        return dt;
    }

    public static DateTime GetServerMerageDateTime()
    {
        DateTime dt = new DateTime();
        if (UEGlobal.GetGame() != null)
        {
            dt = UEGlobal.GetGame().GetServDateTime(UEGlobal.GetGame().GetServerMerageStampTime());
        }
        return dt;
    }

    /// <summary>
    /// Reading gives false once the package has popped this login and otherwise defers to
    /// IsAlwaysPopWelfarePackage. Writing stores the daily preference, not the per-login flag.
    /// </summary>
    public static bool IsNeedPopWelfarePackage
    {
        get
        {
            if (UEGlobal.GetWelfareMan().IsPoppedWelPackThisLogin)
            {
                return false;
            }
            return IsAlwaysPopWelfarePackage();
        }
        set
        {
            if (UEGlobal.GetWelfareMan() != null)
            {
                UEGlobal.GetWelfareMan().SetPopWelfarePackage(value);
            }
        }
    }

    public static bool IsAlwaysPopWelfarePackage()
    {
        if (UEGlobal.GetWelfareMan() == null || UEGlobal.GetGame() == null)
        {
            return false;
        }
        int lastTime;
        bool popWelfarePackage = UEGlobal.GetWelfareMan().IsPopWelfarePackage(out lastTime);
        int curTime = UEGlobal.GetGame().GetCurServStampTime();
        // If the saved preference was false on an earlier day, this now returns true, and the
        // stored preference is reset to the client default when that config exists.
        bool sameDay = UETimeUtil.InSameDay(lastTime, curTime, true);
        if (!sameDay)
        {
            //new day need default
            UEClientSpecialConf clientSpecConf = UEGlobal.GetClientSpecialConf();
            if (clientSpecConf != null)
            {
                bool popDataInit = clientSpecConf.IsDefaultAlwaysPopWelPack;
                UEGlobal.GetWelfareMan().SetPopWelfarePackage(popDataInit);
            }
        }
        return sameDay ? popWelfarePackage : true;
    }

    public static void PopDlgWelfarePackage()
    {
        if (IsNeedPopWelfarePackage && UEGlobal.GetWelfareMan().IsValidWelfarePackage())
        {
            UEClientSpecialConf clientConf = UEGlobal.GetClientSpecialConf();
            // Even when due, the dialog stays closed inside an instance, in the chaos maze map, or
            // below the configured minimum level. The per-login flag then stays unset, so a later
            // call can still open it.
            if (UEPlayerUtil.IsHostInInstance() || UEPlayerUtil.IsHostInChaosMazeMap()
                || UEGlobal.GetHostPlayerLevel() < clientConf.NeedMinimumLevelPopWelPack)
            {
                return;
            }
            UEGlobal.GetUIMan().OpenDialog<DlgWelfarePackage>(false);
            UEGlobal.GetWelfareMan().IsPoppedWelPackThisLogin = true; 
        }
    }

    public static UEWelfareBase CreateWelfare(UEWelfare.WelfareType type, UIDataWelfare uidata, UIDataActivityAwardTempl temp = null)
    {
        // Activity and lucky-wheel types need the award template, while the other listed types
        // need UI data. A missing argument or an unlisted type gives null, and Init is not called
        // here.
        UEWelfareBase welfare = null;
        switch (type)
        {
            case UEWelfare.WelfareType.WELFARE_ACTIVITY:
                if (temp != null)
                {
                    welfare = new UEWelfareActivity(uidata, temp);
                }
                break;
            case UEWelfare.WelfareType.WELFARE_RETURNHONOR:
                if (uidata != null)
                {
                    welfare = new UEWelfareReturnHonor(uidata);
                }
                break;
            case UEWelfare.WelfareType.WELFARE_WONDERFUL:
                if (uidata != null)
                {
                    welfare = new UEWelfareActivityWonderful(uidata);
                }
                break;
            case UEWelfare.WelfareType.WELFARE_BUYBACK:
                if (uidata != null)
                {
                    welfare = new UEWelfareActivityBuyBack(uidata);
                }
                break;
            case UEWelfare.WelfareType.WELFARE_GIFT_CARD:
                if (uidata != null)
                {
                    welfare = new UEWelfareGiftCard(uidata);
                }
                break;
            case UEWelfare.WelfareType.WELFARE_DAYTASK:
                if (uidata != null)
                {
                    welfare = new UEWelfareDayTask(uidata);
                }
                break;
            case UEWelfare.WelfareType.WELFARE_LUCKYWHEEL:
                if (temp != null)
                {
                    welfare = new UEWelfareLuckyWheel(uidata, temp);
                }
                break;
            case UEWelfare.WelfareType.WELFARE_MULTI_WELFARE:
                if (uidata != null)
                {
                    welfare = new UEWelfareMultiWelfare(uidata);
                }
                break;
        }

        return welfare;
    }
}
