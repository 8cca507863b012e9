using GNET;

/// <summary>Camp battle replies: joining a camp (the camp itself comes with the league broadcast or the camp self info) and the camps' boom.</summary>
public static class UEPrtclCampBattle
{
    private static int On_JoinCamp_Re(Protocol protocol)
    {
        JoinCamp_Re re = (JoinCamp_Re)protocol;
        if (re.retcode != 0)
        {
            UEGlobal.NotifyNetError((NET_ERROR)re.retcode);
        }
        return 0;
    }

    private static int On_GetAllCampInfo_Re(Protocol protocol)
    {
        DlgCampInfo dlg = UEGlobal.GetUIMan().GetDialog<DlgCampInfo>();
        if (dlg != null)
        {
            dlg.RefreshBoom((GetAllCampInfo_Re)protocol);
        }
        return 0;
    }

    public static void RegisterPrtclMarry(ProtocolHandler handler)
    {
        if (handler == null)
        {
            return;
        }
        handler.RegisterHandler(JoinCamp_Re.PROTOCOL_TYPE, new HandlerStub(On_JoinCamp_Re));
        handler.RegisterHandler(GetAllCampInfo_Re.PROTOCOL_TYPE, new HandlerStub(On_GetAllCampInfo_Re));
    }
}
