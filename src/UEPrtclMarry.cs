/*
 * Handles engagement, marriage and divorce protocols on the client. SyncCoupleInfoToClient carries
 * the couple record plus a handle code. Its handler works out the spouse from the host's ID,
 * writes the spouse and marriage state onto the host and onto the spouse if loaded, and stores the
 * record on the host marriage object. It then branches on the handle to refresh, open or close
 * marriage dialogs. Incoming engagement and marriage requests arrive as RPCs, are registered with
 * the session through AddRPC, and the returned id goes to the dialog that answers them.
 */
using GNET;
using IO = GNET.IO;
using Rpcdata = GNET.Rpcdata;

public class UEPrtclMarry
{
    /// <summary>
    /// arg.handle is cast straight to this enum, so each value must equal the code carried in the
    /// protocol. LOGIN_ON, LEVEL_CHG, NAME_CHG and PROF_CHANGE have no branch in
    /// On_Protocol_CoupleInfo, so for them only the shared state update runs.
    /// </summary>
    enum COUPLE_HANDLE
    {
        MARRY_HANDLE_ENGAGE = 1,                  // 订婚
        MARRY_HANDLE_REMOVE_ENGAGEMENT = 2,       // 解除订婚
        MARRY_HANDLE_RECOVER_ENGAGEMENT = 3,      // 订婚恢复
        MARRY_HANDLE_CONFIRM_REMOVE_ENGAGEMENT = 4, // 确认解除订婚
        MARRY_HANDLE_SELECT_WEDDING = 5,            // 选择香巢
        MARRY_HANDLE_LOGIN_ON = 6,                  // 登陆
        MARRY_HANDLE_MARRY = 7,                     // 结婚
        MARRY_HANDLE_LEVEL_CHG = 8,                 // 伴侣级别改变
        MARRY_HANDLE_NAME_CHG = 9,                  // 伴侣改名
        MARRY_HANDLE_DIVORCE = 10,                  // 离婚
        MARRY_HANDLE_RECOVER_MARRY = 11,            // 结婚恢复
        MARRY_HANDLE_CONFIRM_DIVORCE = 12,          // 确认离婚        
        MARRY_HANDLE_MAIL = 13,
        MARRY_HANDLE_PROF_CHANGE = 15,              // 伴侣转职
    }

    /// <summary>
    /// The player and marriage state is written before the handle branch, so every dialog refreshed
    /// or opened below reads the new CoupleInfo and MarriageState.
    /// </summary>
    private static int On_Protocol_CoupleInfo(Protocol protocol)
    {
        SyncCoupleInfoToClient arg = protocol as SyncCoupleInfoToClient;
        UEPrtclMarry.COUPLE_HANDLE handle = (UEPrtclMarry.COUPLE_HANDLE)arg.handle; ;
        BelraVex.UELogMan.LogError("#####SYNCCOUPLEINFOTOCLIENT 同步婚姻信息 reason=" + arg.handle + "     marryState=" + arg.member.marry_status, BelraVex.LoggerFile.LF_DEFAULT);

        long hostID = UEGlobal.GetHostPlayerID();
        long spouseID = 0;
        string spouseName = string.Empty;
        // The host is matched first against husband, then against wife. Example: host 100, husband
        // 100, wife 200 gives spouseID 200 and the wife's name. If neither matches, spouseID stays
        // 0 and the host's SpouseId is still set to 0. spouseName is used only for logging.
        if (hostID == arg.member.husband)
        {
            spouseID = arg.member.wife;
            spouseName = arg.member.wife_name.getString("UNICODE");
            BelraVex.UELogMan.LogError("#####SYNCCOUPLEINFOTOCLIENT wifeName=" + spouseName, BelraVex.LoggerFile.LF_DEFAULT);
        }
        else if (hostID == arg.member.wife)
        {
            spouseID = arg.member.husband;
            spouseName = arg.member.husband_name.getString("UNICODE");
            BelraVex.UELogMan.LogError("#####SYNCCOUPLEINFOTOCLIENT husbandName=" + spouseName, BelraVex.LoggerFile.LF_DEFAULT);
        }

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null)
        {
            host.SpouseId = spouseID;
            host.MarriageState = (UEPlayerDef.MARRIAGE_STATE)arg.member.marry_status;
        }
        // The spouse's copy of the state is updated only when GetElsePlayer finds that player; it
        // gets the host's ID as its spouse and the same marriage status.
        UEElsePlayer target = UEGlobal.GetElsePlayer(spouseID);
        if (target != null)
        {
            target.SpouseId = hostID;
            target.MarriageState = (UEPlayerDef.MARRIAGE_STATE)arg.member.marry_status;
        }

        UEHostMarry hostMery = UEGlobal.GetHostMerry();
        if (hostMery != null)
            hostMery.CoupleInfo = arg.member;
        if (handle == UEPrtclMarry.COUPLE_HANDLE.MARRY_HANDLE_ENGAGE)
        {
            DlgMarryEngaged dlg = UEGlobal.GetUIMan().OpenDialog<DlgMarryEngaged>();
            if (dlg != null)                
                dlg.EngageSuccess(spouseID);
        }
        else if (handle == UEPrtclMarry.COUPLE_HANDLE.MARRY_HANDLE_REMOVE_ENGAGEMENT)
        {
            DlgMarriageInfoEngagedWedding dlg = UEGlobal.GetUIMan().GetDialog<DlgMarriageInfoEngagedWedding>();
            if (dlg != null)
                dlg.Refresh();
            // The remove_eng_sponser value from the record just stored is compared with the host,
            // so the player who removed the engagement and the partner see different tips.
            if (hostMery.CoupleInfo.remove_eng_sponser == UEGlobal.GetHostPlayerID())
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("ENGAGE_REMOVE_ENGAGE_SENDER"), DlgTipMan.MessageType.ERROR);
            }
            else
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("ENGAGE_REMOVE_ENGAGE_REC"), DlgTipMan.MessageType.ERROR);
            }
        }
        else if (handle == UEPrtclMarry.COUPLE_HANDLE.MARRY_HANDLE_RECOVER_ENGAGEMENT)
        {
            DlgMarriageInfoEngagedWedding dlg = UEGlobal.GetUIMan().GetDialog<DlgMarriageInfoEngagedWedding>();
            if (dlg != null)
                dlg.Refresh();
            UEGlobal.ShowNotify(UEGlobal.GetString("ENGAGE_REMOVE_RECOVER"), DlgTipMan.MessageType.ERROR);
        }
        else if (handle == UEPrtclMarry.COUPLE_HANDLE.MARRY_HANDLE_CONFIRM_REMOVE_ENGAGEMENT)
        {
            UEGlobal.GetUIMan().CloseDialog<DlgMarriageInfoEngagedMain>();
            UEGlobal.ShowNotify(UEGlobal.GetString("ENGAGE_REMOVE_CONFIRM"), DlgTipMan.MessageType.ERROR);
        }
        else if (handle == UEPrtclMarry.COUPLE_HANDLE.MARRY_HANDLE_SELECT_WEDDING)
        {
            DlgMarriageInfoEngagedWedding dlg = UEGlobal.GetUIMan().GetDialog<DlgMarriageInfoEngagedWedding>();
            if (dlg != null)
                dlg.Refresh();
        }
        else if (handle == UEPrtclMarry.COUPLE_HANDLE.MARRY_HANDLE_MARRY)
        {
            UEGlobal.GetUIMan().CloseDialog<DlgMarriageInfoEngagedMain>();
            UEGlobal.GetUIMan().CloseDialog<DlgMarriageOpenReady>();
            UEGlobal.ShowNotify(UEGlobal.GetString("MARRY_OK"), DlgTipMan.MessageType.ERROR);
        }
        else if (handle == UEPrtclMarry.COUPLE_HANDLE.MARRY_HANDLE_DIVORCE)
        {
            // A divorce opens the marriage info dialog through OpenDialog, while a recovered
            // marriage only refreshes it if it is already open.
            DlgMarriageInfo dlg = UEGlobal.GetUIMan().OpenDialog<DlgMarriageInfo>();
            if (dlg!=null)
                dlg.RefreshMarryState();
            // Like the engagement case, divorce_sponser picks the sender tip for the player who
            // started the divorce and the receiver tip for the partner.
            if (hostMery.CoupleInfo.divorce_sponser == UEGlobal.GetHostPlayerID())
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("DIVORCE_SENDER"), DlgTipMan.MessageType.ERROR);
            }
            else
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("DIVORCE_REC"), DlgTipMan.MessageType.ERROR);
            }
        }
        else if (handle == UEPrtclMarry.COUPLE_HANDLE.MARRY_HANDLE_RECOVER_MARRY)
        {
            DlgMarriageInfo dlg = UEGlobal.GetUIMan().GetDialog<DlgMarriageInfo>();
            if (dlg != null)
                dlg.RefreshMarryState();
            UEGlobal.ShowNotify(UEGlobal.GetString("DIVORCE_RECOVER"), DlgTipMan.MessageType.ERROR);
        }
        else if (handle == UEPrtclMarry.COUPLE_HANDLE.MARRY_HANDLE_CONFIRM_DIVORCE)
        {
            UEGlobal.GetUIMan().CloseDialog<DlgMarriageInfo>();
            UEGlobal.ShowNotify(UEGlobal.GetString("DIVORCE_CONFIRM"), DlgTipMan.MessageType.ERROR);
        }
        else if (handle == UEPrtclMarry.COUPLE_HANDLE.MARRY_HANDLE_MAIL)
        {
            DlgMarriageInfoEngagedSendInvite dlg = UEGlobal.GetUIMan().GetDialog<DlgMarriageInfoEngagedSendInvite>();
            if (dlg != null)
                dlg.RefreshFirstState();
        }

        return UENetConsts.OP_SUCCESS_NO_SHOW_NET;
    }

    /// <summary>
    /// The proposal is registered with the session before the blacklist check, so it is registered
    /// even when no dialog is shown. For a requestor not on the blacklist, the engagement dialog
    /// gets the requestor and the rpc id through SetInfo(false, ...).
    /// </summary>
    private static int On_Protocol_Engaged(Protocol protocol)
    {
        IO.GetEngagedNotify engaged = protocol as IO.GetEngagedNotify;
        int rpcid = UEGlobal.GetSession().AddRPC(engaged);

        Rpcdata.GetEngagedNotifyReq obj = engaged.GetArgument() as Rpcdata.GetEngagedNotifyReq;
        if (obj != null && !UEGlobal.IsInBlackList(obj.requestor))
        {
            DlgMarryEngaged dlg = UEGlobal.GetUIMan().OpenDialog<DlgMarryEngaged>();
            // The dialog is tested through its implicit bool conversion rather than by comparison
            // with null.
            if (dlg)
            {
                dlg.SetInfo(false, obj.requestor, rpcid);
            }
        }

        return UENetConsts.OP_SUCCESS_NO_SHOW_NET;
    }

    /// <summary>
    /// On failure it shows the error text and closes the engagement dialog; on success it calls
    /// SendSuccess on that dialog if it is open.
    /// </summary>
    private static int On_Protocol_EngadedResponse(Protocol protocol)
    {
        GetEngagedResponse rsp = protocol as GetEngagedResponse;

        if (rsp.retcode != (int)GNET.NET_ERROR.ERROR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg((NET_ERROR)rsp.retcode), DlgTipMan.MessageType.ERROR);
            UEGlobal.GetUIMan().CloseDialog<DlgMarryEngaged>();
        }
        else
        {
            DlgMarryEngaged dlgEngaged = UEGlobal.GetUIMan().GetDialog<DlgMarryEngaged>();
            if (dlgEngaged != null)
            {
                dlgEngaged.SendSuccess();
            }
        }

        return UENetConsts.OP_SUCCESS;
    }

    /// <summary>
    /// On failure it shows the error text and closes the ready dialog. On success it opens the
    /// dialog with SetInfo(true), whereas the incoming notice uses SetInfo(false, rpcid).
    /// </summary>
    private static int On_Protocol_GetMarriedResponse(Protocol protocol)
    {
        GetMarriedResponse rsp = protocol as GetMarriedResponse;

        if (rsp.retcode != (int)NET_ERROR.ERROR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg((NET_ERROR)rsp.retcode), DlgTipMan.MessageType.ERROR);
            UEGlobal.GetUIMan().CloseDialog<DlgMarriageOpenReady>();
        }
        else
        {
            DlgMarriageOpenReady marriageReady = UEGlobal.GetUIMan().OpenDialog<DlgMarriageOpenReady>();
            if (marriageReady != null)
            {
                marriageReady.SetInfo(true);
            }
        }

        return UENetConsts.OP_SUCCESS;
    }

    /// <summary>
    /// Registers the marriage request RPC and opens the ready dialog with its id. Unlike the
    /// engagement notice, this path makes no blacklist check.
    /// </summary>
    private static int On_Protocol_GetMarriedNotify(Protocol protocol)
    {
        IO.GetMarriedNotify getMarried = protocol as IO.GetMarriedNotify;

        int rpcid = UEGlobal.GetSession().AddRPC(getMarried);

        DlgMarriageOpenReady marriageReady = UEGlobal.GetUIMan().OpenDialog<DlgMarriageOpenReady>();
        if (marriageReady != null)
        {
            Rpcdata.GetMarriedNotifyReq obj = getMarried.GetArgument() as Rpcdata.GetMarriedNotifyReq;
            marriageReady.SetInfo(false, rpcid);
        }
        return UENetConsts.OP_SUCCESS_NO_SHOW_NET;
    }

    /// <summary>
    /// Only a failure produces output, namely the error text; a successful reply changes nothing
    /// here.
    /// </summary>
    private static int On_Protocol_Divorce_Re(Protocol protocol)
    {
        GNET.Divorce_Re divorce_Re = protocol as GNET.Divorce_Re;

        if (divorce_Re.retcode != (int)NET_ERROR.ERROR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg((NET_ERROR)divorce_Re.retcode), DlgTipMan.MessageType.ERROR);
        }
        return UENetConsts.OP_SUCCESS_NO_SHOW_NET;
    }

    /// <summary>
    /// A null handler leaves all six marriage protocol types unregistered.
    /// </summary>
    public static void RegisterPrtclMarry(ProtocolHandler handler)
    {
        if (handler == null)
        {
            return;
        }
        handler.RegisterHandler((int)ProtocalType.GetEngagedNotify, new HandlerStub(On_Protocol_Engaged));
        handler.RegisterHandler((int)ProtocalType.SyncCoupleInfoToClient, new HandlerStub(On_Protocol_CoupleInfo));

        //响应
        handler.RegisterHandler((int)ProtocalType.GetEngagedResponse, new HandlerStub(On_Protocol_EngadedResponse));
        
        handler.RegisterHandler((int)ProtocalType.GetMarriedResponse, new HandlerStub(On_Protocol_GetMarriedResponse));
        handler.RegisterHandler((int)ProtocalType.GetMarriedNotify, new HandlerStub(On_Protocol_GetMarriedNotify));
        handler.RegisterHandler((int)ProtocalType.Divorce_Re, new HandlerStub(On_Protocol_Divorce_Re));
    }
}
