/// <summary>
/// Registers the Horcrux game commands. Apart from what a handler below hands on, the first
/// commit holds no code that acts on these commands (the managers that would are missing), so
/// their handlers accept them and change nothing.
/// </summary>
public static class UEGSCmdHorcrux
{
    // UEGSS2CHorcruxInfo (316)
    public static int On_GSCmd_HorcruxInfo(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CHorcruxUnlockRe (317)
    public static int On_GSCmd_HorcruxUnlockRe(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CHorcruxUpgrade (318)
    public static int On_GSCmd_HorcruxUpgrade(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CHorcruxBreak (319)
    public static int On_GSCmd_HorcruxBreak(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CHorcruxActiveRe (320)
    public static int On_GSCmd_HorcruxActiveRe(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    public static void RegistGSCmdHost(UEGSCmdHandler handler)
    {
        if (handler == null)
            return;

        handler.RegisterCmdHandler(316, On_GSCmd_HorcruxInfo);
        handler.RegisterCmdHandler(317, On_GSCmd_HorcruxUnlockRe);
        handler.RegisterCmdHandler(318, On_GSCmd_HorcruxUpgrade);
        handler.RegisterCmdHandler(319, On_GSCmd_HorcruxBreak);
        handler.RegisterCmdHandler(320, On_GSCmd_HorcruxActiveRe);
    }
}
