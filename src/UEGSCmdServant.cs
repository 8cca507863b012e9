/// <summary>
/// Registers the Servant game commands. The first commit holds no code that acts on them (the
/// managers that would are missing), so their handlers accept them and change nothing.
/// </summary>
public static class UEGSCmdServant
{
    // UEGSS2CPlayerChangeServantShape (210)
    public static int On_GSCmd_PlayerChangeServantShape(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CServantData (211)
    public static int On_GSCmd_ServantData(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CServantInfoChange (212)
    public static int On_GSCmd_ServantInfoChange(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CServantGainExp (213)
    public static int On_GSCmd_ServantGainExp(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CServantPayback (214)
    public static int On_GSCmd_ServantPayback(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CServantUnlockSummonLocationRe (215)
    public static int On_GSCmd_ServantUnlockSummonLocationRe(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CServantSummonRe (216)
    public static int On_GSCmd_ServantSummonRe(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CServantUpgradeRe (217)
    public static int On_GSCmd_ServantUpgradeRe(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CServantUnlockShape (218)
    public static int On_GSCmd_ServantUnlockShape(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CRefineServantRe (219)
    public static int On_GSCmd_RefineServantRe(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    public static void RegistGSCmdServant(UEGSCmdHandler handler)
    {
        if (handler == null)
            return;

        handler.RegisterCmdHandler(210, On_GSCmd_PlayerChangeServantShape);
        handler.RegisterCmdHandler(211, On_GSCmd_ServantData);
        handler.RegisterCmdHandler(212, On_GSCmd_ServantInfoChange);
        handler.RegisterCmdHandler(213, On_GSCmd_ServantGainExp);
        handler.RegisterCmdHandler(214, On_GSCmd_ServantPayback);
        handler.RegisterCmdHandler(215, On_GSCmd_ServantUnlockSummonLocationRe);
        handler.RegisterCmdHandler(216, On_GSCmd_ServantSummonRe);
        handler.RegisterCmdHandler(217, On_GSCmd_ServantUpgradeRe);
        handler.RegisterCmdHandler(218, On_GSCmd_ServantUnlockShape);
        handler.RegisterCmdHandler(219, On_GSCmd_RefineServantRe);
    }
}
