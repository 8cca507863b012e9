/*
 * Checks the client's handling of servant, horcrux, mount-equipment, skin, cultivation,
 * fight-power and observe replies. Each test loads its own templates and tab-separated UI rows,
 * then feeds server replies through Feed or a new UEGSCmdHandler. It then asserts on host state
 * and on the open pages, and simulates clicks on those pages. The requests the client sends are
 * read back from Sent() in the order they went out, so each index in a test depends on the clicks
 * that came before it. The constructor logs in and starts the game before every test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The server's replies for servants, horcrux, mounts, skins and fight power fed through the
// program's own command handlers, and the pages that show them and send the requests, with the
// host entered into a world as the game does it (start, then SyraTixRun.StartGame).
public class GrowthReplyTests : TestGame
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts from a fresh login and game
    /// start.
    /// </summary>
    public GrowthReplyTests()
    {
        StartToLogin();
        StartGame();
    }

    // ---- servants ----

    const uint kWolf = 77, kStone = 1201, kCommonConf = 1122, kLevelConf = 1123, kShape = 1300;

    // A servant (its config and its row in the servant table), the stars' stone costs, the level
    // table, one kind of experience stone worth 300 a stone and a shape with its awakening, and
    // any more records.
    static void LoadServant(params DATA_BASE[] more)
    {
        // An empty skill array is given, so servant code that walks the skills meets no entries.
        SERVANT_CONFIG wolf = new SERVANT_CONFIG { id = kWolf, name = "wolf", init_star = 1, skills = new SERVANT_CONFIG.SERVANT_SKILL[0] };
        // Four default star entries: the wolf's stars in these tests reach 3, which these entries
        // are to cover.
        SERVANT_COMMNON_CONFIG common = new SERVANT_COMMNON_CONFIG
        {
            id = kCommonConf,
            star_conf = new[] { new SERVANT_COMMNON_CONFIG.StarConf(), new SERVANT_COMMNON_CONFIG.StarConf(), new SERVANT_COMMNON_CONFIG.StarConf(), new SERVANT_COMMNON_CONFIG.StarConf() },
            exp_stone_ids = new[] { kStone },
            exp_stone_exps = new[] { 300 },
        };
        // Level 0 needs 1000 experience to go up, so a wolf at 350 still lacks 650.
        SERVANT_LEVELEXP_CONFIG levels = new SERVANT_LEVELEXP_CONFIG { id = kLevelConf, need_exp = new[] { 1000, 2000 } };
        SERVANT_STONE_ESSENCE stone = new SERVANT_STONE_ESSENCE { id = kStone, name = "stone", item_prop = new ITEM_PROP { pile_num_max = 99 } };
        SERVANT_SHAPE_CONFIG fox = new SERVANT_SHAPE_CONFIG { id = kShape, name = "fox" };
        // The AWAKE_LUCKY_CONFIG takes id kShape + 1, the id that the shape row below names as its
        // awakening.
        List<DATA_BASE> all = new List<DATA_BASE> { wolf, common, levels, stone, fox, new AWAKE_LUCKY_CONFIG { id = kShape + 1 } };
        all.AddRange(more);
        Assert.True(UEGlobal.GetDataMan().Load(Templates(all.ToArray())));
        // Each row is tab-separated, and the shape row puts kShape and kShape + 1 side by side.
        Assert.True(UEGlobal.GetUIDataMan().GetExcel(UIDataType.ServantShape).LoadData(new List<string> { "1\t0\t" + kShape + "\t" + (kShape + 1) }));
        Assert.True(UEGlobal.GetUIDataMan().GetExcel(UIDataType.ServantItem).LoadData(new List<string> { "1\t0\t" + kWolf + "\t0\t0" }));
        // Clear then Init rebuilds the host's servants from the data just loaded, so a servant
        // from an earlier load does not carry over.
        UEGlobal.GetHostServant().Clear();
        Assert.True(UEGlobal.GetHostServant().Init());
    }

    /// <summary>
    /// Fight power is fixed at 900, the value the info page is expected to show.
    /// </summary>
    static UEGSS2CServantData.ServantInfo Wolf(int star, int level, long exp)
    {
        return new UEGSS2CServantData.ServantInfo { tid = kWolf, star = star, level = level, exp = exp, fight_power = 900 };
    }

    [Fact]
    public void ServantDataActivatesTheServantAndItsPagesShowItAndSendUpgradeRefineAndSummon()
    {
        LoadServant();
        UEHostServant host = UEGlobal.GetHostServant();
        // Two summon slots, with the wolf summoned in slot 0. The test expects the wolf to be
        // activated and to fill that slot.
        Assert.Equal(0, Feed(new UEGSS2CServantData
        {
            summon_location_num = 2,
            servants = new[] { Wolf(2, 1, 0) },
            summons = new[] { new UEGSC2SSummonServant.SUMMON_INFO { tid = kWolf, location = 0 } },
        }));
        Assert.True(host.GetServantItem(kWolf).Actived);
        Assert.Same(host.GetServantItem(kWolf), host.GetSummonServant(0));
        // it came with no skill points, so it has none for a skill
        Assert.Null(host.GetServantItem(kWolf).GetSkillPoint(1));

        // the collection page: a click on the servant shows its details
        DlgServantCollection collection = UIManager.Instance.OpenDialog<DlgServantCollection>();
        collection.AllItemsView.SelectCell(0, true);
        DlgServantInfo info = Shown<DlgServantInfo>();
        Assert.Equal("900", info.FightPowerLabel.text);
        // The upgrade reply for star 3 reaches the info page that is already open and updates its
        // star label.
        Assert.Equal(0, Feed(new UEGSS2CServantUpgradeRe { servant_id = kWolf, star_num = 3 }));
        Assert.Equal("3", info.StarLabel.text);

        info.UpgradeBtn.SimulateClick();
        info.RefineBtn.SimulateClick();
        // Sent() holds the requests in order: 0 is the upgrade and 1 the refine. The recall below
        // becomes 2, the summon 3 and the shape unlock 4.
        Assert.Equal(kWolf, Assert.IsType<UEGSC2SServantUpgrade>(Sent()[0]).servant_id);
        Assert.Equal(kWolf, Assert.IsType<UEGSC2SRefineServant>(Sent()[1]).servantId);
        Assert.Equal(0, Feed(new UEGSS2CRefineServantRe { servant_id = kWolf, attack_factor = 1.5f, defence_factor = 1f, hp_factor = 1f }));
        Assert.Equal(1.5f, host.GetServantItem(kWolf).AttackFactor);

        // the equipment page's summon slots choose the summoned servant
        DlgServantEquip equip = UIManager.Instance.OpenDialog<DlgServantEquip>(false);
        // The first summon slot starts selected.
        Assert.Equal(0, equip.GetDialog<DlgServantSummonSlot>().ServantFightView.CurSelectlIndex);
        // the shipped servant blade in the servant pack is the equipment its first slot offers
        FeedPack(IVTR_TYPE.IVTR_MINION_PACK, 8, new[] { 2, 13004, 0, 1, 0 });
        Assert.Equal("Servant Blade", Assert.Single(host.GetHostServantEquip(false)).ServantEquip.Name);

        // a click on its summon slot recalls it once; then it is summoned again from the summon
        // list into the free slot
        collection.GetDialog<DlgServantSummonSlot>().ServantFightView.SelectCell(0, true);
        // A summon reply with location -1 empties slot 0.
        Assert.Equal(0, Feed(new UEGSS2CServantSummonRe { summons = new[] { new UEGSC2SSummonServant.SUMMON_INFO { tid = kWolf, location = -1 } } }));
        Assert.Null(host.GetSummonServant(0));
        // The recall request is found by its type, and it sends the wolf with location -1.
        Assert.Equal(-1, Assert.IsType<UEGSC2SSummonServant>(Assert.Single(Sent(), c => c is UEGSC2SSummonServant)).summons[0].location);
        collection.SummonBtn.SimulateClick();
        DlgServantSummon summon = Shown<DlgServantSummon>();
        summon.AllItemsView.SelectCell(0, true);
        UEGSC2SSummonServant sent = Assert.IsType<UEGSC2SSummonServant>(Sent()[3]);
        Assert.Equal(kWolf, sent.summons[0].tid);
        Assert.Equal(0, sent.summons[0].location);

        // the shapes page shows its shape in the detail, whose unlock button asks for it
        DlgServantShape shapes = UIManager.Instance.OpenDialog<DlgServantShape>();
        DlgServantShapeDetail detail = shapes.GetDialog<DlgServantShapeDetail>();
        Assert.Equal("fox", detail.Name.text);
        detail.UnlockBtn.SimulateClick();
        // The request carries the shape's id, taken from the detail page.
        Assert.Equal(kShape, Assert.IsType<UEGSC2SPlayerUnlockServantShape>(Sent()[4]).shape_tid);
    }

    [Fact]
    public void SummonAllFillsOnlyTheOpenSlots()
    {
        // one open slot holding the wolf; all is summoned with a second servant chosen
        LoadServant(new SERVANT_CONFIG { id = kWolf + 1, name = "fox", init_star = 1, skills = new SERVANT_CONFIG.SERVANT_SKILL[0] });
        UEHostServant host = UEGlobal.GetHostServant();
        // The second servant is added before the data arrives, so the data reply can fill it in.
        host.AddServantItem(kWolf + 1);
        UEGSS2CServantData.ServantInfo fox = Wolf(1, 1, 0);
        fox.tid = kWolf + 1;
        Feed(new UEGSS2CServantData
        {
            summon_location_num = 1,
            servants = new[] { Wolf(1, 1, 0), fox },
            summons = new[] { new UEGSC2SSummonServant.SUMMON_INFO { tid = kWolf, location = 0 } },
        });
        // The only summon slot already holds the wolf. The expected request lists just the fox, in
        // location 0.
        host.SummonAllServant(new[] { kWolf + 1 });
        UEGSC2SSummonServant sent = Assert.IsType<UEGSC2SSummonServant>(Sent().Last());
        Assert.Equal(new[] { kWolf + 1 }, sent.summons.Select(s => s.tid).ToArray());
        Assert.Equal(0, sent.summons[0].location);
    }

    [Fact]
    public void WornGearGivesItsAddonsAndTheBonusOfASuitWornToItsNeed()
    {
        // a piece of a suit whose first bonus needs 2 pieces and second 3, two of it worn beside
        // two suitless shipped Servant Blades (10 of addon 1 each)
        SERVANT_EQUIP_ESSENCE piece = new SERVANT_EQUIP_ESSENCE { id = 1400, name = "piece", suit_id = 1401, item_prop = new ITEM_PROP { pile_num_max = 1 } };
        piece.servant_addons[0] = new SERVANT_EQUIP_ESSENCE.ServantAddon { type = 2, value = 5 };
        SERVANT_EQUIP_SUIT_CONFIG suit = new SERVANT_EQUIP_SUIT_CONFIG { id = 1401 };
        suit.suitAddons[0] = new SERVANT_EQUIP_SUIT_CONFIG.ServantSuitAddon { active_need_num = 2, type = 2, value = 7 };
        suit.suitAddons[1] = new SERVANT_EQUIP_SUIT_CONFIG.ServantSuitAddon { active_need_num = 3, type = 2, value = 100 };
        LoadServant(piece, suit);
        UEGSS2CServantData.ServantInfo wolf = Wolf(1, 1, 0);
        // Select's index becomes the slot, so the four items fill slots 0 to 3: two suit pieces,
        // then two Servant Blades.
        wolf.equips = new[] { 1400u, 1400u, 13004u, 13004u }.Select((tid, slot) => new UEGSS2CServantData.EquipInfo { slot = slot, tid = tid }).ToArray();
        Assert.Equal(0, Feed(new UEGSS2CServantData { summon_location_num = 1, servants = new[] { wolf } }));

        List<UEHostServant.AssistParam> assist = UEGlobal.GetHostServant().GetServantItem(kWolf).GetAssistParam();
        // First value: 5 + 5 from the two pieces plus the 2-piece bonus of 7 gives 17; with only
        // two pieces worn, the 100 bonus stays off. Second value: two blades at 10 each give 20.
        Assert.Equal(new[] { 5 + 5 + 7, 20 }, assist.Select(p => p.Value).ToArray());
    }

    [Fact]
    public void ExpStoneFeedsTheSelectedServantOnlyTheStonesItsLevelStillNeeds()
    {
        LoadServant();
        UEGlobal.GetHostPlayer().Level = 10;
        // The wolf is at level 0 with 350 experience, so 1000 − 350 = 650 is still needed. The
        // host's level is set to 10 first.
        Feed(new UEGSS2CServantData { summon_location_num = 1, servants = new[] { Wolf(1, 0, 350) } });
        FeedPack(IVTR_TYPE.IVTR_NORMAL_PACK, 8, new[] { 2, (int)kStone, 0, 9, 0 });
        UIManager.Instance.OpenDialog<DlgServantMain>().ExpStoneBtn.SimulateClick();
        DlgServantExpStone page = Shown<DlgServantExpStone>();
        DlgServantStoneItemCell stone = page.StoneView.GetCell(0) as DlgServantStoneItemCell;

        // 650 experience to the next level at 300 a stone: a tap feeds one, a hold 3 of the 9 held
        // (from LONG_PRESS_TIME on, without a click on release)
        stone.UseBtn.SimulatePressDown();
        stone.UseBtn.SimulatePressUp();
        stone.UseBtn.SimulateClick();
        Assert.Equal(1, Assert.IsType<UEGSC2SPlayerFeedServant>(Assert.Single(Sent())).count);
        stone.UseBtn.SimulatePressDown();
        // After 10 frames of holding nothing more has been sent. After 6 more the hold has passed
        // LONG_PRESS_TIME, and on release it sends ceil(650 / 300) = 3 stones.
        Frames(10);
        Assert.Single(Sent());
        Frames(6);
        stone.UseBtn.SimulatePressUp();
        stone.UseBtn.SimulateClick();
        Assert.Equal(2, Sent().Count);
        UEGSC2SPlayerFeedServant hold = Assert.IsType<UEGSC2SPlayerFeedServant>(Sent()[1]);
        Assert.Equal(3, hold.count);
        Assert.Equal((int)kStone, hold.stone_tid);
        Assert.Equal(0, Feed(new UEGSS2CServantGainExp { servant_id = kWolf, exp = 300 }));
        // The gain reply adds 300 to the starting 350, giving 650.
        Assert.Equal(650, UEGlobal.GetHostServant().GetServantItem(kWolf).Exp);
    }

    // ---- horcrux ----

    [Fact]
    public void HorcruxRepliesShowOnItsPageBreakIsSentAs183AndWieldSetsTheHostsHorcrux()
    {
        // a horcrux whose first stage, with no attribute to raise, is at its break
        LoadData(Section(DATA_TYPE.DT_HORCRUX_CONFIG, w =>
        {
            // The config section is written in raw order: the horcrux id 900 and its name,
            // zero-filled blocks, and the stage id 910 that the stage record below carries.
            w.Write(900u); w.Write("blade");
            w.Write(new byte[41 * 4]);
            w.Write(910u);
            w.Write(new byte[39 * 4]);
        }), Section(DATA_TYPE.DT_HORCRUX_STAGE_CONFIG, w =>
        {
            w.Write(910u); w.Write("stage");
            w.Write(new byte[3 * 4 + 8 * 7 * 4]);
            w.Write(1u);
            w.Write(new byte[9 * 4]);
        }));
        // The UI row names horcrux 900, so the page's first cell is that horcrux, still locked.
        Assert.True(UEGlobal.GetUIDataMan().GetExcel(UIDataType.Horcrux).LoadData(new List<string> { "1\t0\t900\t0\t0\t0" }));
        DlgHorcrux page = UIManager.Instance.OpenDialog<DlgHorcrux>();
        page.InitDisPlayDataAndPanel();
        page.HorScrollView.UpdateView(0);
        DlgHorcruxCell cell = page.HorScrollView.GetCell(0) as DlgHorcruxCell;
        Assert.True(cell.LockNode.activeSelf);

        // The unlock reply goes straight to a new command handler and reaches the cell already
        // shown, hiding its lock node.
        Assert.Equal(0, new UEGSCmdHandler().ProcessCmd(new UEGSS2CHorcruxUnlockRe { horcruxId = 900 }));
        Assert.False(cell.LockNode.activeSelf);
        page.BreakChild.ResetHorcruxInfo(UIDataUtil.GetLstHorcrux()[0]);
        page.BreakChild.BreakBtn.SimulateClick();
        Assert.Equal(900u, Assert.IsType<UEGSC2SHorcruxBreak>(Assert.Single(Sent())).horcruxId);

        UEHostPlayer host = UEGlobal.GetHostPlayer();
        // An active reply carrying the host's own CID sets the host's horcrux to 900 and shows the
        // unwield button.
        Assert.Equal(0, new UEGSCmdHandler().ProcessCmd(new UEGSS2CHorcruxActiveRe { playerId = host.CID, horcruxId = 900, activeType = 1 }));
        Assert.Equal(900u, host.HorcruxId);
        Assert.True(page.BreakChild.UnActiveBtn.IsShow());
        // A reply for another player's id, even with horcrux 0, leaves the host's horcrux at 900.
        new UEGSCmdHandler().ProcessCmd(new UEGSS2CHorcruxActiveRe { playerId = host.CID + 1, horcruxId = 0, activeType = 0 });
        Assert.Equal(900u, host.HorcruxId);
    }

    // ---- mounts ----

    [Fact]
    public void EmpowerPageSendsTheTickedMountEquipmentAndItsAnswerSetsThePower()
    {
        MOUNT_EQUIP_ESSENCE shard = new MOUNT_EQUIP_ESSENCE { id = 4200, name = "shard", is_piece = 1, item_prop = new ITEM_PROP { pile_num_max = 99 } };
        MOUNT_EQUIP_ESSENCE saddle = new MOUNT_EQUIP_ESSENCE { id = 4201, name = "saddle", level = 1, item_prop = new ITEM_PROP { pile_num_max = 1 } };
        Assert.True(UEGlobal.GetDataMan().Load(Templates(shard, saddle)));
        // Three shards in slot 1 and a saddle in slot 4, using the same slot, id, 0, count, 0
        // rows.
        FeedPack(IVTR_TYPE.IVTR_NORMAL_PACK, 8, new[] { 1, 4200, 0, 3, 0 }, new[] { 4, 4201, 0, 1, 0 });

        // pieces start ticked, a slot once a piece; a tap ticks the saddle too
        DlgMountSealCompose page = UIManager.Instance.OpenDialog<DlgMountSealCompose>();
        page.EmpowerBtn.SimulateClick();
        // Each of the three ticked shards puts its slot in once, giving 1, 1, 1.
        Assert.Equal(new ushort[] { 1, 1, 1 }, Assert.IsType<UEGSC2SMountEquipEmpower>(Assert.Single(Sent())).slots);
        page.EquipView.SelectCell(1, true);
        page.EmpowerBtn.SimulateClick();
        // Ticking the saddle's cell adds its slot 4 after the shards.
        Assert.Equal(new ushort[] { 1, 1, 1, 4 }, Assert.IsType<UEGSC2SMountEquipEmpower>(Sent()[1]).slots);

        Assert.Equal(0, Feed(new UEGSS2CMountEquipEmpowerResult { power = 40 }));
        Assert.Equal(40, UEGlobal.GetHostMount().MountequipPower);
        // Once the power result has been applied, the compose page is expected to be closed.
        Assert.Null(Shown<DlgMountSealCompose>());
    }

    // ---- skins ----

    [Fact]
    public void SkinPageListsTheHostsCostumesAndFashionsAndTheUnlockAnswersUngreyThem()
    {
        // a costume unlocked by equipment and a fashion unlocked by items, for every profession
        Assert.True(UEGlobal.GetDataMan().Load(Templates(
            new SKIN_CONFIG { id = 600, name = "robe", prof_mask = -1, unlock_type = 1, unlock_equip_ids = new uint[0] },
            new SKIN_CONFIG { id = 601, name = "gown", prof_mask = -1, unlock_type = 2, unlock_equip_ids = new uint[0] })));
        Assert.True(UEGlobal.GetUIDataMan().GetExcel(UIDataType.Skin).LoadData(new List<string> { "1\t0\t600\t0", "2\t0\t601\t0" }));
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        host.Profession = 1;
        host.Level = 10;
        // The server reports only the gown (601) as unlocked, with no end time.
        Assert.Equal(0, Feed(new UEGSS2CPlayerSkinData { count = 1, skinInfo = new[] { new UEGSS2CPlayerSkinData.SkinInfoInfo { unlock_skin_id = 601, end_time = -1 } } }));

        DlgSkin page = UIManager.Instance.OpenDialog<DlgSkin>();
        // The first tab lists only the costume (unlock type 1). The robe is not yet unlocked, so
        // its cell is grey and the unlock button is shown.
        Assert.Equal(1, page._skinView.GetCellCount());
        Assert.True(page._skinView.GetCell(0).IsGray());
        Assert.True(page._unlockBtn.IsShow());
        Assert.Equal(0, Feed(new UEGSS2CPlayerUnlockSkin { skin_id = 600, end_time = -1 }));
        Assert.False(page._skinView.GetCell(0).IsGray());

        // the fashion tab holds the unlocked gown, which is worn
        page._typeTab.SelectCell(1, true);
        page._wearBtn.SimulateClick();
        Assert.Equal(601u, Assert.IsType<UEGSC2SPlayerSwitchSkin>(Assert.Single(Sent())).skin_id);

        // the weapon glow page lists the profession's glow level 1, whose unlock button asks for it
        Assert.True(UEXmlConfigMan.GetInstance().GetConfig<UEWeaponEnhanceConf>(UEXmlConfigMan.ConfigType.WeaponEnhance).LoadXml("<root><prof id=\"1\"><level lv=\"1\"><rightweapon/></level></prof></root>"));
        DlgFlash flash = UIManager.Instance.OpenDialog<DlgFlash>(false);
        Assert.Equal(UEXmlConfigMan.GetInstance().GetConfigText("ENHANCE_LEVEL_1"), ((DlgFlashCell)flash._scrollView.GetCell(0))._lockedFont.text);
        flash._unlockBtn.SimulateClick();
        // Index 1 follows the skin switch at index 0.
        Assert.Equal(1, Assert.IsType<UEGSC2SPlayerUnlockEffectLv>(Sent()[1]).level);

        // the skins' cultivation storage (the first row) lists its skin's package, whose info
        // shows the skin viewport
        DlgCommonCultivate cultivate = UIManager.Instance.OpenDialog<DlgCommonCultivate>(false);
        cultivate.Init(UECommonCultivateDef.CultivateStorageType.SKIN);
        Assert.IsType<DlgCommonCultivateCell>(cultivate.CultivatePackageView.GetCell(0));
        DlgCommonCultivateInfo info = cultivate.GetDialog<DlgCommonCultivateInfo>();
        Assert.True(info.IsShow());
        DlgObject[] viewPorts = info.ViewPorts;
        Assert.True(viewPorts[(int)UECultivateInfo.VIEWPORTTYPE.SKIN].active);
        Assert.False(viewPorts[(int)UECultivateInfo.VIEWPORTTYPE.WING].active);
        // the locked package's unlock button asks for it (command 235)
        ((DlgCommonCultivateLockChild)info.LockNode).UnlockBtn.SimulateClick();
        // The growth request is at index 2, after the switch and the glow unlock.
        Assert.IsType<UEGSC2SGeneralGrowthOp>(Sent()[2]);

        // unlocked at stage 1 of 2, its upgrade is offered and asked for (op 2); its attribute's
        // stars full, the break (op 3)
        UEGlobal.GetHostTreasure().Money = 200;
        // An op 1 reply at level 1 marks the package unlocked, and the info page then shows its
        // upgrade node. The money is set just before this reply.
        UEGSS2CGeneralGrowthOpRe re = new UEGSS2CGeneralGrowthOpRe { op_type = 1, lib_id = 332111, pack_id = 332121, level = 1 };
        Assert.Equal(0, new UEGSCmdHandler().ProcessCmd(re));
        Assert.True(info.UpgradeNode.IsShow());
        ((DlgCommonCultivateUpgradeChild)info.UpgradeNode).UpgradeBtn.SimulateClick();
        Assert.Equal(2, Assert.IsType<UEGSC2SGeneralGrowthOp>(Sent()[3]).op);
        re.op_type = 2;
        // The same reply object is reused as op 2, with the first train value set to 10. The page
        // then expects the break node.
        re.train[0] = 10;
        Assert.Equal(0, new UEGSCmdHandler().ProcessCmd(re));
        Assert.True(info.BreakNode.IsShow());
        ((DlgCommonCultivateBreakChild)info.BreakNode).BreakBtn.SimulateClick();
        Assert.Equal(3, Assert.IsType<UEGSC2SGeneralGrowthOp>(Sent()[4]).op);
    }

    // ---- fight power ----

    [Fact]
    public void WeakestPowerSourceOpensItsPageOnceItsMenuButtonIsOpenAndALostFightShowsTheNotice()
    {
        // the minion button opens at level 30
        Assert.True(UEGlobal.GetUIDataMan().GetExcel(UIDataType.GeneralLimit).LoadData(new List<string> { "7\tminion\t30\t0\t0" }));
        // The unlock row links "minion" to limit id 7 above and to the minion button under
        // DlgMainMenu's Root.
        Assert.True(UEGlobal.GetUIDataMan().GetExcel(UIDataType.UnLock).LoadData(new List<string> { "1\tminion\t7\tDlgMainMenu\tRoot&_minionButton\t0\t0" }));
        UEGlobal.GetHostPlayer().Level = 10;
        Assert.Equal(0, Feed(new UEGSS2CPlayerFightValue { equip_power = 500, servant_power = 400, gem_power = 300, skill_power_for_helper = 200, wing_power = 100, mount_power = 50 }));

        DlgPanel tip = UIManager.Instance.OpenDialog("DlgFightPointTip", false);
        DlgGridView rows = tip.transform.Find("_girdView").GetComponent<DlgGridView>();
        rows.SelectCell(0, true);
        // At level 10 the button's limit of 30 is not met, so selecting the first row opens
        // nothing.
        Assert.Null(Shown<DlgMinionMain>());
        UEGlobal.GetHostPlayer().Level = 30;
        rows.SelectCell(0, true);
        // At level 30 the same row opens the minion page with its second tab selected.
        Assert.Equal(1, Shown<DlgMinionMain>()._gridViewTab.CurSelectlIndex);

        // Setting the lost-PvP open type shows the notice within two frames.
        UEGlobal.GetFightPowerMan().setOpenType(UEFightPowerMan.OpenType.PKLOSEPVP);
        Frames(2);
        Assert.True(UIManager.Instance.GetDialog("DlgFightPointNotice").IsShow());
    }

    [Fact]
    public void ObservedPlayersInfoPropsPowersAndEquipmentOpenTheObservePageOnceAllArrived()
    {
        // The observed player's id is 99, so only replies for player 99 count toward the observe
        // page.
        UEObserveMan.Get().ObservePlayerId = 99;
        UEGSCmdHandler handler = new UEGSCmdHandler();
        Assert.Equal(0, handler.ProcessCmd(new UEGSS2CPlayerInfoForObserve { info = new UEGSS2CPlayerInfo.INFO { cid = 99, profession = 1, level = 12 } }));
        Assert.Equal(0, handler.ProcessCmd(new UEGSS2CPlayerExtProp()));
        // A fight-value reply for the host's own id is sent along with the one for 99.
        Assert.Equal(0, handler.ProcessCmd(new UEGSS2CSendDetailFightValue { player_id = UEGlobal.GetHostPlayerID() }));
        Assert.Equal(0, handler.ProcessCmd(new UEGSS2CSendDetailFightValue { player_id = 99 }));
        // Info, properties and fight values have all arrived, yet the page is still absent: it
        // waits for the equipment detail.
        Assert.Null(UIManager.Instance.GetDialog("DlgObserveMain"));
        Assert.Equal(0, handler.ProcessCmd(new UEGSS2CPlayerEquipDetail { equip_length = 1, equipIteams = new[] { new UEGSS2CPlayerEquipDetail.EquipIteamsInfo { tid = 0, content = new byte[0] } } }));
        // One equipment entry completes the set, and the observe page opens and shows.
        Assert.True(UIManager.Instance.GetDialog("DlgObserveMain").IsShow());
    }
}
