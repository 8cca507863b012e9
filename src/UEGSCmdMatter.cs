/// <summary>
/// Registers the Matter game commands: matters dropping in sight and picked up go to the matter
/// manager; the others are accepted and change nothing.
/// </summary>
public static class UEGSCmdMatter
{
    // UEGSS2CMatterInfoList (5)
    public static int On_GSCmd_MatterInfoList(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CMatterEnterWorld (13)
    public static int On_GSCmd_MatterEnterWorld(UEGSCmd gsCmd)
    {
        UEGSS2CMatterEnterWorld cmd = gsCmd as UEGSS2CMatterEnterWorld;
        UEMatterMan matterMan = UEGlobal.GetMatterMan();
        if (matterMan != null)
            matterMan.MatterEnter(cmd.info, true);
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CMatterPickup (25)
    public static int On_GSCmd_MatterPickup(UEGSCmd gsCmd)
    {
        UEGSS2CMatterPickup cmd = gsCmd as UEGSS2CMatterPickup;
        UEMatterMan matterMan = UEGlobal.GetMatterMan();
        if (matterMan != null)
            matterMan.MatterPickup(cmd.mid, cmd.cid);
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CMineStatusNotify (94)
    public static int On_GSCmd_MineStatusNotify(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    public static void RegistGSCmdMatter(UEGSCmdHandler handler)
    {
        if (handler == null)
            return;

        handler.RegisterCmdHandler(5, On_GSCmd_MatterInfoList);
        handler.RegisterCmdHandler(13, On_GSCmd_MatterEnterWorld);
        handler.RegisterCmdHandler(25, On_GSCmd_MatterPickup);
        handler.RegisterCmdHandler(94, On_GSCmd_MineStatusNotify);
    }
}
