/// <summary>
/// Registers the LuckyDraw game commands. The first commit holds no code that acts on them (the
/// managers that would are missing), so their handlers accept them and change nothing.
/// </summary>
public static class UEGSCmdLuckyDraw
{
    // UEGSS2CLuckyDrawData (145)
    public static int On_GSCmd_LuckyDrawData(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CLuckyDrawResult (146)
    public static int On_GSCmd_LuckyDrawResult(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    public static void RegisterPrtclLuckyDraw(UEGSCmdHandler handler)
    {
        if (handler == null)
            return;

        handler.RegisterCmdHandler(145, On_GSCmd_LuckyDrawData);
        handler.RegisterCmdHandler(146, On_GSCmd_LuckyDrawResult);
    }
}
