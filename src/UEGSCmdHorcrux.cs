/// <summary>
/// Registers the horcrux (spirit) game commands and applies them to the host's horcrux list
/// (UEHostHorcrux): the full info and unlock replies fill it, upgrade and break replies update the
/// stars, stage and break progress of the horcrux they name, and the active-horcrux reply sets the
/// host player's wielded horcrux. The horcrux page (DlgHorcrux) shows each result.
/// </summary>
public static class UEGSCmdHorcrux
{
    // UEGSS2CHorcruxInfo (316): every unlocked horcrux with its stage, stars and break progress.
    public static int On_GSCmd_HorcruxInfo(UEGSCmd gsCmd)
    {
        UEGSS2CHorcruxInfo cmd = gsCmd as UEGSS2CHorcruxInfo;
        UEHostHorcrux man = UEGlobal.GetHostHorcruxMan();
        if (man == null || cmd.readnext != 1 || cmd.attrs == null)
        {
            return (int)UEGSCmdRet.ERR_SUCCESS;
        }
        for (int i = 0; i < cmd.attrs.Length; i++)
        {
            UnlockHorInfo info = man.GetUnlockHorInfoById(cmd.attrs[i].HorcruxID);
            if (info == null)
            {
                info = man.UnlockHorcrux(cmd.attrs[i].HorcruxID);
            }
            info.HorcruxStage = cmd.attrs[i].HorcruxLevel;
            info.HorcruxStars = cmd.attrs[i].HorcruxStar;
            info.breakPro = cmd.attrs[i].breakPro;
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CHorcruxUnlockRe (317)
    public static int On_GSCmd_HorcruxUnlockRe(UEGSCmd gsCmd)
    {
        UEGSS2CHorcruxUnlockRe cmd = gsCmd as UEGSS2CHorcruxUnlockRe;
        UEHostHorcrux man = UEGlobal.GetHostHorcruxMan();
        if (man != null)
        {
            man.UnlockHorcrux(cmd.horcruxId);
        }
        DlgHorcrux dlg = UEGlobal.GetUIMan().GetDialog<DlgHorcrux>();
        if (dlg != null)
        {
            dlg.UnlockHorcrux(cmd.horcruxId);
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CHorcruxUpgrade (318): the stars after the upgrade.
    public static int On_GSCmd_HorcruxUpgrade(UEGSCmd gsCmd)
    {
        UEGSS2CHorcruxUpgrade cmd = gsCmd as UEGSS2CHorcruxUpgrade;
        UEHostHorcrux man = UEGlobal.GetHostHorcruxMan();
        UnlockHorInfo info = (man != null) ? man.GetUnlockHorInfoById(cmd.horcruxId) : null;
        if (info != null)
        {
            info.HorcruxStars = cmd.horcruxStar;
        }
        DlgHorcrux dlg = UEGlobal.GetUIMan().GetDialog<DlgHorcrux>();
        if (dlg != null)
        {
            dlg.HorcruxUpgradeRe(cmd.horcruxId, cmd.slot);
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CHorcruxBreak (319): the stage, stars and break progress after a break attempt; result
    // 0 is a success.
    public static int On_GSCmd_HorcruxBreak(UEGSCmd gsCmd)
    {
        UEGSS2CHorcruxBreak cmd = gsCmd as UEGSS2CHorcruxBreak;
        UEHostHorcrux man = UEGlobal.GetHostHorcruxMan();
        UnlockHorInfo info = (man != null) ? man.GetUnlockHorInfoById(cmd.horcruxId) : null;
        if (info != null)
        {
            info.HorcruxStage = cmd.level;
            info.HorcruxStars = cmd.horcruxStar;
            info.breakPro = cmd.bless;
        }
        DlgHorcrux dlg = UEGlobal.GetUIMan().GetDialog<DlgHorcrux>();
        if (dlg != null)
        {
            dlg.HorcruxBreakRe(cmd.horcruxId, cmd.result == 0);
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CHorcruxActiveRe (320): the host wields the horcrux (active type 1) or puts it away.
    public static int On_GSCmd_HorcruxActiveRe(UEGSCmd gsCmd)
    {
        UEGSS2CHorcruxActiveRe cmd = gsCmd as UEGSS2CHorcruxActiveRe;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host == null || host.CID != cmd.playerId)
        {
            return (int)UEGSCmdRet.ERR_SUCCESS;
        }
        uint old = host.HorcruxId;
        host.HorcruxId = cmd.activeType != 0 ? cmd.horcruxId : 0;
        DlgHorcrux dlg = UEGlobal.GetUIMan().GetDialog<DlgHorcrux>();
        if (dlg != null)
        {
            dlg.ActiveWeaponRe(old, host.HorcruxId);
        }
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
