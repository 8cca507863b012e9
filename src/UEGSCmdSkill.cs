/// <summary>
/// Registers the Skill game commands. The perfusion state goes to the blood skill manager and its
/// page; the other handlers accept their commands and change nothing.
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

    // UEGSS2CBloodPerfusionInfo (327): the host's perfusion state, shown on the perfusion page
    public static int On_GSCmd_BloodPerfusionInfo(UEGSCmd gsCmd)
    {
        UESkillBloodMan bloodMan = UEGlobal.GetSkillBloodMan();
        if (bloodMan != null)
        {
            bloodMan.PerfusionInfo = gsCmd as UEGSS2CBloodPerfusionInfo;
        }
        UpdatePerfusionPage();
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CBloodPerfusionInfoAll (332): the perfusion addon of each blood skill type
    public static int On_GSCmd_BloodPerfusionInfoAll(UEGSCmd gsCmd)
    {
        UEGSS2CBloodPerfusionInfoAll cmd = gsCmd as UEGSS2CBloodPerfusionInfoAll;
        UESkillBloodMan bloodMan = UEGlobal.GetSkillBloodMan();
        if (bloodMan != null && cmd != null)
        {
            bloodMan.PerfusionAddons = cmd.skill_addons;
        }
        UpdatePerfusionPage();
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    static void UpdatePerfusionPage()
    {
        DlgSkillPerfusion dlg = UEGlobal.GetUIMan().GetDialog<DlgSkillPerfusion>();
        if (dlg != null)
        {
            dlg.UpdateShow();
        }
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
