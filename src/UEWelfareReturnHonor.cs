/*
 * Welfare entry for return honor activities, configured by the return-honor UI rows whose base_id
 * matches this entry's task_active_id. The rows are collected once and cached. The first row of
 * WeekView type is the main row, which supplies the open type, begin and end times, period and
 * delay used by the base class's time logic. GetState applies the main row's server,
 * server-cluster and role visibility rules before falling back to the time state. Currency lookups
 * pick a row and translate its config currency code into an award type.
 */
using System;
using System.Collections.Generic;

public class UEWelfareReturnHonor : UEWelfareBase
{
    List<UIDataReturnHonor> mReturnHonorLst;

    public UEWelfareReturnHonor(UIDataWelfare uidata) : base(uidata)
    {
    }
    public override UEWelfareBase.ActivityState GetState()
    {
        // Without a main row, the activity counts as OutofDate.
        UIDataReturnHonor mainHonorData = GetMainHonorUIData();
        if (mainHonorData == null)
        {
            return ActivityState.OutofDate;
        }
        UEServerMan servMan = UEGlobal.GetServerListMan();
        // The server flag is compared with whether the current server is a return server, and a
        // matching combination hides the activity. This check is skipped when there is no server
        // manager.
        if (mainHonorData.visible_server != (int)VisibleType.vtNone && servMan != null)
        {
            if (mainHonorData.visible_server == (int)VisibleType.vtVisible && servMan.IsReturnServer ||
                mainHonorData.visible_server == (int)VisibleType.vtInvisible && !servMan.IsReturnServer)
            {
                return ActivityState.OutofDate;
            }
        }
        // Any listed cluster id equal to the selected server's cluster also hides it.
        List<int> serverIds = mainHonorData.GetInvisibleServer();
        if (servMan != null && servMan.SelectInfo != null)
        {
            for (int i = 0; i < serverIds.Count; i++)
            {
                if (serverIds[i] == servMan.SelectInfo.ServerClusterId)
                {
                    return ActivityState.OutofDate;
                }
            }
        }
        // The role flag is checked the same way against the host's return-role status. It is
        // skipped when there is no host player.
        if (mainHonorData.visible_role != (int)VisibleType.vtNone)
        {
            UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
            if (hostPlayer != null)
            {
                if (mainHonorData.visible_role == (int)VisibleType.vtVisible && hostPlayer.is_return_role ||
                mainHonorData.visible_role == (int)VisibleType.vtInvisible && !hostPlayer.is_return_role)
                {
                    return ActivityState.OutofDate;
                }
            }
        }
        return GetStateByTime();
    }

    protected override UEWelfare.OpenTimeType GetOpenTimeType()
    {
        UIDataReturnHonor mainHonorData = GetMainHonorUIData();
        if (mainHonorData != null)
        {
            return (UEWelfare.OpenTimeType)mainHonorData.open_time_type;
        }
        return UEWelfare.OpenTimeType.Unlimited;
    }

    protected override DateTime GetBeginTime()
    {
        // Without a main row, this and GetEndTime return a default DateTime, and the period and
        // delay getters return 0.
        DateTime dt = new DateTime();
        UIDataReturnHonor mainHonorData = GetMainHonorUIData();
        if (mainHonorData != null)
        {
            dt = GetDateTimeByStr(mainHonorData.time_begin);
        }
        return dt;
    }

    protected override DateTime GetEndTime()
    {
        DateTime dt = new DateTime();
        UIDataReturnHonor mainHonorData = GetMainHonorUIData();
        if (mainHonorData != null)
        {
            dt = GetDateTimeByStr(mainHonorData.time_end);
        }
        return dt;
    }

    protected override int GetPeriodTime()
    {
        UIDataReturnHonor mainHonorData = GetMainHonorUIData();
        if (mainHonorData != null)
        {
            return mainHonorData.period;
        }
        return 0;
    }

    protected override int GetDelayTime()
    {
        UIDataReturnHonor mainHonorData = GetMainHonorUIData();
        if (mainHonorData != null)
        {
            return mainHonorData.delay;
        }
        return 0;
    }

    public List<UIDataReturnHonor> GetReturnHonorUIData()
    {
        // Returns null without caching when there is no UI data. Otherwise the filtered list is
        // built on the first call and reused, so later changes to the global list are not seen.
        if (mUIData == null)
        {
            return null;
        }
        if (mReturnHonorLst == null)
        {
            mReturnHonorLst = new List<UIDataReturnHonor>();
            List<UIDataReturnHonor> lstAllData = UIDataUtil.GetLstReturnHonor();
            for (int i = 0; i < lstAllData.Count; i++)
            {
                if (lstAllData[i].base_id == mUIData.task_active_id)
                {
                    mReturnHonorLst.Add(lstAllData[i]);
                }
            }
        }
        return mReturnHonorLst;
    }

    public UIDataReturnHonor GetMainHonorUIData()
    {
        // Returns the first WeekView row in list order, or null.
        List<UIDataReturnHonor> lstHonorUIData = GetReturnHonorUIData();
        if (lstHonorUIData == null)
        {
            return null;
        }
        for (int i = 0; i < lstHonorUIData.Count; i++)
        {
            if (lstHonorUIData[i].type == (int)ReturnHonorType.WeekView)
            {
                return lstHonorUIData[i];
            }
        }
        return null;
    }

    public bool GetCurrencyData(ref int currencyId, ref AwardType currencyType, int returnHonorId = 0)
    {
        // Outputs are reset first. A returnHonorId of 0 selects the main WeekView row, and any
        // other value selects the row with that id. When no row matches, it returns false with the
        // outputs left at 0 and None.
        currencyId = 0;
        currencyType = AwardType.None;
        List<UIDataReturnHonor> lstHonorUIData = GetReturnHonorUIData();
        if (lstHonorUIData != null)
        {
            UIDataReturnHonor findData = null;
            for (int i = 0; i < lstHonorUIData.Count; i++)
            {
                if (returnHonorId == 0)
                {
                    if (lstHonorUIData[i].type == (int)ReturnHonorType.WeekView)
                    {
                        findData = lstHonorUIData[i];
                        break;
                    }
                }
                else
                {
                    if (returnHonorId == lstHonorUIData[i].id)
                    {
                        findData = lstHonorUIData[i];
                        break;
                    }
                }
            }
            if (findData != null)
            {
                currencyId = findData.currency_id;
                currencyType = GetCurrenyType(findData.currency_type);
                return true;
            }
        }
        return false;
    }

    public static AwardType GetCurrenyType(int configCurrencyType)
    {
        // Translates config codes, for example -2 to Money and 3 to ReturnIntegral; any unlisted
        // code gives None.
        if (configCurrencyType == -1)
        {
            return AwardType.Cash;
        }
        else if (configCurrencyType == -2)
        {
            return AwardType.Money;
        }
        else if (configCurrencyType == 1)
        {
            return AwardType.Item;
        }
        else if (configCurrencyType == 2)
        {
            return AwardType.Reputation;
        }
        else if (configCurrencyType == 3)
        {
            return AwardType.ReturnIntegral;
        }
        return AwardType.None;
    }
}
