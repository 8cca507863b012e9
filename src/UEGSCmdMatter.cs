/// <summary>
/// Registers the Matter game commands. The first commit holds no code that acts on them (the
/// managers that would are missing), so their handlers accept them and change nothing.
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
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CMatterPickup (25)
    public static int On_GSCmd_MatterPickup(UEGSCmd gsCmd)
    {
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
