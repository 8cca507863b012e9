/// <summary>
/// Registers the remaining game commands. The scene PK mask goes to the scene info and the
/// competition info to the PK watch; the others are accepted and change nothing.
/// </summary>
public static class UEGSCmdMisc
{
    // UEGSS2CErrorMessage (20)
    public static int On_GSCmd_ErrorMessage(UEGSCmd gsCmd)
    {
        // This command is accepted and dropped. Returning ERR_SUCCESS rather than ERR_QUEUE keeps
        // it off the delayed queue, as for every handler here.
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CPlayerBindInvite (232)
    public static int On_GSCmd_PlayerBindInvite(UEGSCmd gsCmd)
    {
        // The four bind commands, 232 to 235, are all accepted with no effect.
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CPlayerBindInviteRe (233)
    public static int On_GSCmd_PlayerBindInviteRe(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CPlayerBindStart (234)
    public static int On_GSCmd_PlayerBindStart(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CPlayerBindStop (235)
    public static int On_GSCmd_PlayerBindStop(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CPlayerPortraitInfo (239)
    public static int On_GSCmd_PlayerPortraitInfo(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CCameraCtrlStart (158)
    public static int On_GSCmd_CameraCtrlStart(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CTransport_RE (159)
    public static int On_GSCmd_Transport_RE(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CScenePKMask (243)
    public static int On_GSCmd_ScenePKMask(UEGSCmd gsCmd)
    {
        // The command goes through an as-cast with no type check, so a command of any other type
        // reaches InitSceneInfo as null.
        UESceneInfoMan sceneInfoMan = UEGlobal.GetSceneInfoMan();
        if (sceneInfoMan != null)
        {
            sceneInfoMan.InitSceneInfo(gsCmd as UEGSS2CScenePKMask);
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CPlayerCompetitionInfo (995)
    public static int On_GSCmd_PlayerCompetitionInfo(UEGSCmd gsCmd)
    {
        UEPKWatchMan pkWatchMan = UEGlobal.GetPKWatchMan();
        if (pkWatchMan != null)
        {
            // The whole command is handed to the PK watch manager; nothing here reads its fields.
            // A command of another type arrives there as null.
            pkWatchMan.OnRecvMemInfo(gsCmd as UEGSS2CPlayerCompetitionInfo);
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    public static void RegistGSCmdMisc(UEGSCmdHandler handler)
    {
        // With a null handler nothing is registered and no error is raised.
        if (handler == null)
            return;

        // Registration order does not follow id order: 158 and 159 come after 239. Each call
        // stands alone and pairs one id with one handler.
        handler.RegisterCmdHandler(20, On_GSCmd_ErrorMessage);
        handler.RegisterCmdHandler(232, On_GSCmd_PlayerBindInvite);
        handler.RegisterCmdHandler(233, On_GSCmd_PlayerBindInviteRe);
        handler.RegisterCmdHandler(234, On_GSCmd_PlayerBindStart);
        handler.RegisterCmdHandler(235, On_GSCmd_PlayerBindStop);
        handler.RegisterCmdHandler(239, On_GSCmd_PlayerPortraitInfo);
        handler.RegisterCmdHandler(158, On_GSCmd_CameraCtrlStart);
        handler.RegisterCmdHandler(159, On_GSCmd_Transport_RE);
        handler.RegisterCmdHandler(243, On_GSCmd_ScenePKMask);
        handler.RegisterCmdHandler(995, On_GSCmd_PlayerCompetitionInfo);
    }
}
