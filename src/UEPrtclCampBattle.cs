using GNET;

/// <summary>Camp battle replies: joining a camp (the camp itself comes with the league broadcast or the camp self info).</summary>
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

    public static void RegisterPrtclMarry(ProtocolHandler handler)
    {
        if (handler == null)
        {
            return;
        }
        handler.RegisterHandler(JoinCamp_Re.PROTOCOL_TYPE, new HandlerStub(On_JoinCamp_Re));
    }
}
