/// <summary>
/// Holds static handlers for game-server activity and welfare messages, and
/// RegistGSCmdActivityAward binds each one to its protocol type on a UEGSCmdHandler. Each handler
/// casts the command to its expected server-to-client type, acts on it and returns 0. The
/// award-info handler turns each info entry into a ServerDataInfo, attaches per-index counts taken
/// from number_infos, and passes the array to the welfare manager. The other handlers forward
/// buy-back data, notify the items from a charge award, refresh return-honor data and its dialog,
/// store the return integral, and copy the host player's return status.
/// </summary>
public class UEGSCmdActivityAward
{
    public static int On_GSCmd_ACTIVITY_AWARD_INFO(UEGSCmd gsCmd)
    {
        // If the command is not of this type, the cast yields null and the whole body is skipped,
        // but the result is still 0.
        UEGSS2CActivityAwardInfo protocol = gsCmd as UEGSS2CActivityAwardInfo;

        if (null != UEGlobal.GetWelfareMan() && null != protocol && null != protocol.info)
        {
            // Index-aligned with protocol.info, so entry i of the result describes info[i].
            UEWelfareActivity.ServerDataInfo[] serverInfoList = new UEWelfareActivity.ServerDataInfo[protocol.info.Length];

            for (int i = 0; i < protocol.info.Length; ++i)
            {
                serverInfoList[i] = new UEWelfareActivity.ServerDataInfo();
                var info = serverInfoList[i];

                info.tid = protocol.info[i].tid;
                info.award_qualification = protocol.info[i].award_qualification;
                info.award_value = protocol.info[i].award_value;
                info.award_idx = protocol.info[i].award_idx;
                info.award_mask = protocol.info[i].award_mask;
                info.last_award_time = protocol.info[i].last_award_time;

                // set nuber_info
                if (null != protocol.number_infos && protocol.number_infos.Length > 0)
                {
                    for (int j = 0; j < protocol.number_infos.Length; ++j)
                    {
                        var numberInfo = protocol.number_infos[j];
                        if (info.tid == numberInfo.tid && null != numberInfo.idx_infos && numberInfo.idx_infos.Length > 0)
                        {
                            info.idxInfos = new UEWelfareActivity.ServerDataInfo.IndexInfo[numberInfo.idx_infos.Length];

                            for (int k = 0; k < info.idxInfos.Length; ++k)
                            {
                                info.idxInfos[k] = new UEWelfareActivity.ServerDataInfo.IndexInfo();
                                info.idxInfos[k].idx = numberInfo.idx_infos[k].index;
                                info.idxInfos[k].number = numberInfo.idx_infos[k].number;
                            }
                            break;
                        }
                    }
                }
            }

            // The count field all becomes a flag, so all = 0 passes false and any positive value
            // passes true.
            UEGlobal.GetWelfareMan().OnReceiveServerData(protocol.all > 0, serverInfoList, true);
        }

        return 0;
    }

    private static int On_GSCmd_ACCEPT_CHARGE_AWARD_RESULT(UEGSCmd gsCmd)
    {
        UEGSS2CAcceptChargeAwardResult protocol = gsCmd as UEGSS2CAcceptChargeAwardResult;

        if (null != protocol && null != protocol.objs)
        {
            for (int i = 0; i < protocol.objs.Length; ++i)
            {
                // An item that CreateItem cannot build is skipped, and each built item is
                // announced once with its own count.
                UEIvtrItem item = UEIvtrItem.CreateItem(protocol.objs[i].tid, 0, protocol.objs[i].count, null);
                if (null != item)
                {
                    UEGlobal.NotifyGetItem(item, protocol.objs[i].count);
                }
            }
        }

        return 0;
    }

    // 补偿活动信息
    private static int On_GSCmd_BUY_BACK_ACTIVITY_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CBuyBackActivityInfo protocol = gsCmd as UEGSS2CBuyBackActivityInfo;

        if (null != UEGlobal.GetWelfareMan() && null != protocol && null != protocol.infos)
        {
            UEWelfareActivityBuyBack buyBackMan = UEGlobal.GetWelfareMan().GetBuyBackActivity();
            if (null != buyBackMan)
            {
                // The whole protocol goes to the buy-back activity, which reads infos itself.
                buyBackMan.OnReceiveServerBuyBackActivityData(protocol);
            }
        }

        return 0;
    }

    //回归豪礼
    private static int On_GSCmd_RETURN_HONOR_INOF(UEGSCmd gsCmd)
    {
        UEGSS2CReturnHonorInfo protocol = gsCmd as UEGSS2CReturnHonorInfo;
        UEWelfareMan welfareMgr = UEGlobal.GetWelfareMan();
        if (welfareMgr != null)
        {
            // The manager's data is updated before the dialog below is refreshed.
            welfareMgr.RefreshReturnHonor(protocol.HonorInfoLst, protocol.isRefreshAll);
        }
        DlgWelfareReturnHonor dlg = UEGlobal.GetUIMan().GetDialog<DlgWelfareReturnHonor>();
        if (dlg != null)
        {
            dlg.RefreshHonorInfo();
        }
        return 0;
    }

    private static int On_GSCmd_RETURN_INTEGRAL(UEGSCmd gsCmd)
    {
        UEGSS2CReturnIntegral protocol = gsCmd as UEGSS2CReturnIntegral;
        UEHostTreasure hostTreasure = UEGlobal.GetHostTreasure();
        if (hostTreasure != null)
        {
            // The server value overwrites the stored integral, and then the same return-honor
            // dialog is refreshed as for honor info.
            hostTreasure.ReturnIntegral = protocol.value;
        }
        DlgWelfareReturnHonor dlg = UEGlobal.GetUIMan().GetDialog<DlgWelfareReturnHonor>();
        if (dlg != null)
        {
            dlg.RefreshHonorInfo();
        }
        return 0;
    }

    //更新回归状态 On_GSCmd_Return_Status
    private static int On_GSCmd_Return_Status(UEGSCmd gsCmd)
    {
        UEGSS2CReturnStatus protocol = gsCmd as UEGSS2CReturnStatus;
        UEHostPlayer hostplayer = UEGlobal.GetHostPlayer();
        if (hostplayer != null)
        {
            hostplayer.is_return_role = protocol.is_return_role;
            hostplayer.last_return_time = protocol.last_return_time;
        }
        return 0;
    }

    /// <summary>
    /// 注册处理消息的函数
    /// </summary>
    public static void RegistGSCmdActivityAward(UEGSCmdHandler handler)
    {
        // A null handler leaves every protocol type unregistered.
        if(null == handler)
        {
            return;
        }

        // Each protocol type maps to exactly one handler.
        handler.RegisterCmdHandler((int)PROTOCOL_TYPE.PROTOCOLGS_S2C_ACTIVITY_AWARD_INFO, On_GSCmd_ACTIVITY_AWARD_INFO);
        handler.RegisterCmdHandler((int)PROTOCOL_TYPE.PROTOCOLGS_S2C_ACCEPT_CHARGE_AWARD_RESULT, On_GSCmd_ACCEPT_CHARGE_AWARD_RESULT);
        handler.RegisterCmdHandler((int)PROTOCOL_TYPE.PROTOCOLGS_S2C_BUY_BACK_ACTIVITY_INFO, On_GSCmd_BUY_BACK_ACTIVITY_INFO);

        handler.RegisterCmdHandler((int)PROTOCOL_TYPE.PROTOCOLGS_S2C_RETURN_HONOR_INFO, On_GSCmd_RETURN_HONOR_INOF);
        handler.RegisterCmdHandler((int)PROTOCOL_TYPE.PROTOCOLGS_S2C_RETURN_INTEGRAL, On_GSCmd_RETURN_INTEGRAL);

        handler.RegisterCmdHandler((int)PROTOCOL_TYPE.PROTOCOLGS_S2C_UPDATE_RETURN_STATUS, On_GSCmd_Return_Status);
    }
}
