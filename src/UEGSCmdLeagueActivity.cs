/// <summary>
/// Registers the LeagueActivity game commands. The sacrifice ones fill the sacrifice manager; the others are
/// accepted and change nothing.
/// </summary>
public static class UEGSCmdLeagueActivity
{
    // UEGSS2CLeagueFreeWarInfo (163)
    public static int On_GSCmd_LeagueFreeWarInfo(UEGSCmd gsCmd)
    {
        // Returns success without reading the command, so command 163 is consumed with no effect.
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CLeagueFreeWarResult (164)
    public static int On_GSCmd_LeagueFreeWarResult(UEGSCmd gsCmd)
    {
        // Like 163, command 164 is accepted and ignored.
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CLEAGUE_ACTIVITY_EXP (167)
    public static int On_GSCmd_LEAGUE_ACTIVITY_EXP(UEGSCmd gsCmd)
    {
        // Command 167 is accepted and ignored.
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CLEAGUE_FREEWAR_SELF (165)
    public static int On_GSCmd_LEAGUE_FREEWAR_SELF(UEGSCmd gsCmd)
    {
        // Command 165 is accepted and ignored.
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CLeagueDinnerInfo (168)
    public static int On_GSCmd_LeagueDinnerInfo(UEGSCmd gsCmd)
    {
        // Command 168 is accepted and ignored.
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CLeagueKillerTopList (177)
    public static int On_GSCmd_LeagueKillerTopList(UEGSCmd gsCmd)
    {
        // Command 177 is accepted and ignored.
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CLeagueBossActivityInfo (182)
    public static int On_GSCmd_LeagueBossActivityInfo(UEGSCmd gsCmd)
    {
        // Command 182 is accepted and ignored.
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CLeagueBossActivityResult (183)
    public static int On_GSCmd_LeagueBossActivityResult(UEGSCmd gsCmd)
    {
        // Command 183 is accepted and ignored.
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CSacrifiteData (178): the altars and their refresh time go to the sacrifice manager
    public static int On_GSCmd_SacrifiteData(UEGSCmd gsCmd)
    {
        // The as cast gives null for any other command type, and the check below turns that case
        // into a no-op that still returns success.
        UEGSS2CSacrifiteData cmd = gsCmd as UEGSS2CSacrifiteData;
        UESacrificeMan man = UEGlobal.GetSacrificeMan();
        if (cmd != null && man != null)
        {
            // The altar array reference replaces whatever the manager held before; no copy is
            // made.
            man.AltarInfo = cmd.altars;
            // The refresh time is stored together with the altars, so both come from the same
            // reply.
            man.mRefreshTime = cmd.refresh_time;
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CSacrifiteRe (179): a sacrifice made, the altars are asked again
    public static int On_GSCmd_SacrifiteRe(UEGSCmd gsCmd)
    {
        // The reply's own fields are not read; the handler only asks for the sacrifice data again.
        UEC2SCmd.GetSacrificeData();
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    /// <summary>
    /// Maps ten command codes to the handlers above; with a null handler nothing is registered.
    /// </summary>
    public static void RegistGSCmdLeagueActivity(UEGSCmdHandler handler)
    {
        if (handler == null)
            return;

        // Each of the ten codes appears once here; 165 is listed after 167.
        handler.RegisterCmdHandler(163, On_GSCmd_LeagueFreeWarInfo);
        handler.RegisterCmdHandler(164, On_GSCmd_LeagueFreeWarResult);
        handler.RegisterCmdHandler(167, On_GSCmd_LEAGUE_ACTIVITY_EXP);
        handler.RegisterCmdHandler(165, On_GSCmd_LEAGUE_FREEWAR_SELF);
        handler.RegisterCmdHandler(168, On_GSCmd_LeagueDinnerInfo);
        handler.RegisterCmdHandler(177, On_GSCmd_LeagueKillerTopList);
        handler.RegisterCmdHandler(182, On_GSCmd_LeagueBossActivityInfo);
        handler.RegisterCmdHandler(183, On_GSCmd_LeagueBossActivityResult);
        // Only 178 and 179 reach handlers that do anything; the other eight return at once.
        handler.RegisterCmdHandler(178, On_GSCmd_SacrifiteData);
        handler.RegisterCmdHandler(179, On_GSCmd_SacrifiteRe);
    }
}
