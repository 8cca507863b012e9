/// <summary>
/// Registers the Servant game commands and applies them to the host's servants (UEHostServant):
/// the servant data, changes, experience, summon slots, stars, shapes and refine factors, and the
/// servant equipment replies; the open servant pages are refreshed after each.
/// </summary>
public static class UEGSCmdServant
{
    // UEGSS2CPlayerChangeServantShape (210)
    public static int On_GSCmd_PlayerChangeServantShape(UEGSCmd gsCmd)
    {
        // Player shape changes are accepted and ignored here. The host's unlocked shapes arrive
        // through commands 211 and 218.
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CServantData (211): the open slots, every activated servant, the summoned ones and the
    // unlocked shapes.
    public static int On_GSCmd_ServantData(UEGSCmd gsCmd)
    {
        UEGSS2CServantData cmd = gsCmd as UEGSS2CServantData;
        UEHostServant host = UEGlobal.GetHostServant();
        if (host == null)
        {
            return (int)UEGSCmdRet.ERR_SUCCESS;
        }
        // The open slot count is stored first, before the summon loop below runs.
        host.SummonLocationNum = cmd.summon_location_num;
        for (int i = 0; i < cmd.servants.Length; i++)
        {
            // Servants the host has no item for are skipped inside SetServant.
            SetServant(host, cmd.servants[i]);
        }
        // Every summoned slot is cleared before the summon list is applied, so a servant missing
        // from the list ends up unsummoned. For example, receiving summons [A at 0] after [A at 0,
        // B at 1] clears slot 1, and only slot 0 is summoned again.
        for (int i = 0; i < host.ArrSummonedServant.Length; i++)
        {
            host.ArrSummonedServant[i] = null;
        }
        for (int i = 0; i < cmd.summons.Length; i++)
        {
            host.SummonServant(cmd.summons[i].tid, cmd.summons[i].location);
        }
        // Shapes are only activated in this handler, never deactivated, so a shape missing from
        // the list keeps whatever state it had.
        for (int i = 0; i < cmd.shapes.Length; i++)
        {
            host.ActiveServantShape(cmd.shapes[i]);
        }
        // The pages are refreshed once, after all the changes, rather than once per servant.
        RefreshDialogs();
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CServantInfoChange (212)
    public static int On_GSCmd_ServantInfoChange(UEGSCmd gsCmd)
    {
        UEGSS2CServantInfoChange cmd = gsCmd as UEGSS2CServantInfoChange;
        UEHostServant host = UEGlobal.GetHostServant();
        if (host != null)
        {
            // A single-servant change uses the same SetServant path as the full data, so its
            // equipment is rebuilt from the command as well.
            SetServant(host, cmd.servant);
            RefreshDialogs();
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CServantGainExp (213)
    public static int On_GSCmd_ServantGainExp(UEGSCmd gsCmd)
    {
        UEGSS2CServantGainExp cmd = gsCmd as UEGSS2CServantGainExp;
        // Both the host and the servant item must exist, or the experience is dropped.
        UEHostServant.ServantItem item = UEGlobal.GetHostServant() != null ? UEGlobal.GetHostServant().GetServantItem(cmd.servant_id) : null;
        if (item != null)
        {
            // The experience is added to the stored value, whereas command 211 overwrites Exp.
            item.AddExp(cmd.exp);
            RefreshDialogs();
        }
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
        UEGSS2CServantUnlockSummonLocationRe cmd = gsCmd as UEGSS2CServantUnlockSummonLocationRe;
        if (UEGlobal.GetHostServant() != null)
        {
            // Only the slot count changes here; the summoned servants are left as they are.
            UEGlobal.GetHostServant().SummonLocationNum = cmd.summon_location_num;
            RefreshDialogs();
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CServantSummonRe (216): a location outside the open slots recalls the servant.
    public static int On_GSCmd_ServantSummonRe(UEGSCmd gsCmd)
    {
        UEGSS2CServantSummonRe cmd = gsCmd as UEGSS2CServantSummonRe;
        UEHostServant host = UEGlobal.GetHostServant();
        if (host != null)
        {
            // Unlike command 211, the summoned slots are not cleared first, so only the listed
            // summons change.
            for (int i = 0; i < cmd.summons.Length; i++)
            {
                host.SummonServant(cmd.summons[i].tid, cmd.summons[i].location);
            }
            RefreshDialogs();
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CServantUpgradeRe (217)
    public static int On_GSCmd_ServantUpgradeRe(UEGSCmd gsCmd)
    {
        UEGSS2CServantUpgradeRe cmd = gsCmd as UEGSS2CServantUpgradeRe;
        if (UEGlobal.GetHostServant() != null)
        {
            // The star count is set through the host rather than on the item, the same path
            // SetServant uses.
            UEGlobal.GetHostServant().SetServantStarNum(cmd.servant_id, cmd.star_num);
            RefreshDialogs();
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CServantUnlockShape (218)
    public static int On_GSCmd_ServantUnlockShape(UEGSCmd gsCmd)
    {
        UEGSS2CServantUnlockShape cmd = gsCmd as UEGSS2CServantUnlockShape;
        if (UEGlobal.GetHostServant() != null)
        {
            UEGlobal.GetHostServant().ActiveServantShape(cmd.shape_tid);
            RefreshDialogs();
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CRefineServantRe (219)
    public static int On_GSCmd_RefineServantRe(UEGSCmd gsCmd)
    {
        UEGSS2CRefineServantRe cmd = gsCmd as UEGSS2CRefineServantRe;
        UEHostServant.ServantItem item = UEGlobal.GetHostServant() != null ? UEGlobal.GetHostServant().GetServantItem(cmd.servant_id) : null;
        if (item != null)
        {
            // Only the three refine factors change. Attack, defence and HP themselves are not
            // touched here.
            item.AttackFactor = cmd.attack_factor;
            item.DefenceFactor = cmd.defence_factor;
            item.HpFactor = cmd.hp_factor;
            RefreshDialogs();
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CServantEquipOpRe (373): an inlay, unlay or upgrade of a servant's equipment; an error
    // result is shown.
    public static int On_GSCmd_ServantEquipOpRe(UEGSCmd gsCmd)
    {
        UEGSS2CServantEquipOpRe cmd = gsCmd as UEGSS2CServantEquipOpRe;
        // Any non-zero result is passed to NotifyGSError as an error code, and no page is updated.
        if (cmd.result != 0)
        {
            UEGlobal.NotifyGSError((GNET.GS_ERROR)cmd.result);
            return (int)UEGSCmdRet.ERR_SUCCESS;
        }
        DlgServantEquip dlg = UEGlobal.GetUIMan().GetDialog<DlgServantEquip>();
        // The reply only matters to an equipment page that is showing. If that page is closed, a
        // successful result is dropped.
        if (dlg == null || !dlg.IsShow())
        {
            return (int)UEGSCmdRet.ERR_SUCCESS;
        }
        // An op type other than these three matches no case and has no effect.
        switch (cmd.op_type)
        {
            case UEServantDef.SERVANT_OP_TYPE.INLAY:
                dlg.InlayRe(cmd.servant_id, cmd.servant_equip_mask, cmd.equip_index);
                break;
            case UEServantDef.SERVANT_OP_TYPE.UNLAY:
                dlg.UnlayRe(cmd.servant_id, cmd.servant_equip_mask);
                break;
            case UEServantDef.SERVANT_OP_TYPE.UPGRADE:
                // upgrade_result becomes a bool: 0 gives false, and any other value gives true.
                dlg.UpgradeRe(cmd.servant_id, cmd.servant_equip_mask, cmd.upgrade_result != 0);
                break;
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // UEGSS2CServantEquipDecomposeRe (374)
    public static int On_GSCmd_ServantEquipDecomposeRe(UEGSCmd gsCmd)
    {
        UEGSS2CServantEquipDecomposeRe cmd = gsCmd as UEGSS2CServantEquipDecomposeRe;
        if (cmd.result != 0)
        {
            UEGlobal.NotifyGSError((GNET.GS_ERROR)cmd.result);
            return (int)UEGSCmdRet.ERR_SUCCESS;
        }
        // The decompose page is told whenever it exists. The equipment page is told only when it
        // is showing.
        DlgServantEquipDecompose decompose = UEGlobal.GetUIMan().GetDialog<DlgServantEquipDecompose>();
        if (decompose != null)
        {
            decompose.DecomposeRe();
        }
        DlgServantEquip equip = UEGlobal.GetUIMan().GetDialog<DlgServantEquip>();
        if (equip != null && equip.IsShow())
        {
            equip.DecomposeRe();
        }
        return (int)UEGSCmdRet.ERR_SUCCESS;
    }

    // One servant as the server holds it: stars (the first marks it active), level, experience,
    // figures, skill points and equipment.
    static void SetServant(UEHostServant host, UEGSS2CServantData.ServantInfo info)
    {
        // Servants are matched by template id. A servant the host has no item for is skipped
        // entirely, including its stars.
        UEHostServant.ServantItem item = host.GetServantItem(info.tid);
        if (item == null)
        {
            return;
        }
        host.SetServantStarNum(info.tid, info.star);
        item.Level = info.level;
        item.Exp = info.exp;
        item.FightPower = info.fight_power;
        item.Attack = info.attack;
        item.Defence = info.defence;
        item.HP = info.hp;
        item.AttackFactor = info.attack_factor;
        item.DefenceFactor = info.defence_factor;
        item.HpFactor = info.hp_factor;
        // Skills and skill points are parallel arrays read with the same index. Each listed skill
        // gets its point count, and skills not listed keep theirs.
        for (int i = 0; i < info.skills.Length; i++)
        {
            item.SetSkillPoint(info.skills[i], info.skill_points[i]);
        }
        // All equipment slots are emptied first, so the command fully replaces the servant's
        // equipment. A slot not listed stays empty.
        for (int i = 0; i < item.Equips.Length; i++)
        {
            item.Equips[i] = null;
        }
        for (int i = 0; i < info.equips.Length; i++)
        {
            UEGSS2CServantData.EquipInfo e = info.equips[i];
            // An entry is skipped if its slot falls outside the item's Equips array or its
            // template id is 0. For example, with 4 slots, slot 4 or slot -1 is ignored.
            if (e.slot < 0 || e.slot >= item.Equips.Length || e.tid == 0)
            {
                continue;
            }
            // A new equipment object is built for each entry from its template id and expiry, and
            // then filled from the entry's item info.
            UEIvtrServantEquip equip = new UEIvtrServantEquip(e.tid, e.expire);
            equip.SetItemInfo(e.info);
            item.Equips[e.slot] = equip;
        }
    }

    // The servant pages that are open show the host's servants again.
    static void RefreshDialogs()
    {
        // This takes UIManager.Instance directly rather than UEGlobal.GetUIMan(). Each page is
        // updated only if it exists and is showing.
        UIManager ui = UIManager.Instance;
        DlgServantMain main = ui.GetDialog<DlgServantMain>();
        if (main != null && main.IsShow())
        {
            main.UpdateView();
        }
        DlgServantCollection collection = ui.GetDialog<DlgServantCollection>();
        if (collection != null && collection.IsShow())
        {
            collection.UpdateView();
        }
        DlgServantSummon summon = ui.GetDialog<DlgServantSummon>();
        if (summon != null && summon.IsShow())
        {
            summon.UpdateView();
        }
        DlgServantInfo info = ui.GetDialog<DlgServantInfo>();
        if (info != null && info.IsShow())
        {
            // The info page is the only one whose update is given an argument, false.
            info.UpdateView(false);
        }
        DlgServantExpStone stone = ui.GetDialog<DlgServantExpStone>();
        if (stone != null && stone.IsShow())
        {
            stone.UpdateView();
        }
        DlgServantShape shape = ui.GetDialog<DlgServantShape>();
        if (shape != null && shape.IsShow())
        {
            shape.UpdateView();
        }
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
        handler.RegisterCmdHandler(373, On_GSCmd_ServantEquipOpRe);
        handler.RegisterCmdHandler(374, On_GSCmd_ServantEquipDecomposeRe);
    }
}
