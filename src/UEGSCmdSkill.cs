/// <summary>
/// Registers the Skill game commands. The first commit holds no code that acts on them (the
/// managers that would are missing), so their handlers accept them and change nothing.
/// </summary>
public static class UEGSCmdSkill
{
    // UEGSS2CServerTimeStamp (39)
    public static int On_GSCmd_ServerTimeStamp(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CInterruptSkill (43)
    public static int On_GSCmd_InterruptSkill(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CSkillMoveNotify (47)
    public static int On_GSCmd_SkillMoveNotify(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CSkillCastError (48)
    public static int On_GSCmd_SkillCastError(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CPlayerExtraSkill (52)
    public static int On_GSCmd_PlayerExtraSkill(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CBloodPerfusionInfo (327)
    public static int On_GSCmd_BloodPerfusionInfo(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CBloodPerfusionInfoAll (332)
    public static int On_GSCmd_BloodPerfusionInfoAll(UEGSCmd gsCmd)
    {
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    public static void RegistGSCmdSkill(UEGSCmdHandler handler)
    {
        if (handler == null)
            return;

        handler.RegisterCmdHandler(39, On_GSCmd_ServerTimeStamp);
        handler.RegisterCmdHandler(43, On_GSCmd_InterruptSkill);
        handler.RegisterCmdHandler(47, On_GSCmd_SkillMoveNotify);
        handler.RegisterCmdHandler(48, On_GSCmd_SkillCastError);
        handler.RegisterCmdHandler(52, On_GSCmd_PlayerExtraSkill);
        handler.RegisterCmdHandler(327, On_GSCmd_BloodPerfusionInfo);
        handler.RegisterCmdHandler(332, On_GSCmd_BloodPerfusionInfoAll);
    }
}
