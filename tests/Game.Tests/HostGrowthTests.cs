using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The host's growth jobs (skills and runes, wings, mounts, servants, horcrux) through the first
// commit's handlers, managers and dialogs, with the host entered into a world as the game does it
// (start, then SyraTixRun.StartGame).
public class HostGrowthTests : TestGame
{
    public HostGrowthTests()
    {
        StartToLogin();
        StartGame();
    }

    public override void Dispose()
    {
        UEXmlConfigMan.GetInstance().GetConfig<UESkillShortcutConfig>(UEXmlConfigMan.ConfigType.SkillShortcut).LoadXml("<SkillShortcutList/>");
        base.Dispose();
    }

    // ---- data, as the game's loaders read it ----

    // Skill records into the game's skill tables, one section a kind in SkillsMan's file form.
    static void LoadSkills(Action<BinaryWriter>[] essences, Action<BinaryWriter>[] learns, params Action<BinaryWriter>[] processes)
    {
        SkillsMan man = UEGlobal.GetSkillMan();
        MethodInfo read = typeof(SkillsMan).GetMethod("ReadData", BindingFlags.NonPublic | BindingFlags.Instance);
        MethodInfo map = typeof(SkillsMan).GetMethod("LoadDataMap", BindingFlags.NonPublic | BindingFlags.Instance);
        foreach (var kind in new[] { (SkillExpTypes.SDATA_TYPE.SDT_SKILL_ESSENCE, essences), (SkillExpTypes.SDATA_TYPE.SDT_SKILL_LEARN, learns), (SkillExpTypes.SDATA_TYPE.SDT_SKILL_PROCESS, processes) })
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(128); w.Write(kind.Item2.Length);
            foreach (Action<BinaryWriter> rec in kind.Item2)
            {
                long start = ms.Position;
                rec(w);
                w.Write(new byte[128 - (ms.Position - start)]);
            }
            ms.Position = 0;
            Assert.True((bool)read.Invoke(man, new object[] { new BinaryReader(ms), ms, kind.Item1 }));
            map.Invoke(man, new object[] { kind.Item1 });
        }
    }

    static Action<BinaryWriter> Essence(uint id, int type, uint learn)
    {
        return w => { w.Write(id); w.Write(type); w.Write(0); w.Write(learn); w.Write(2); w.Write(0); };
    }

    static Action<BinaryWriter> Learn(uint id, int unlockLevel, int[] money, int[] contribute)
    {
        return w =>
        {
            w.Write(id); w.Write(unlockLevel);
            w.Write(0);
            w.Write(money.Length); foreach (int m in money) w.Write(m);
            w.Write(contribute.Length); foreach (int c in contribute) w.Write(c);
        };
    }

    // ---- skills and runes ----

    const int kSlash = 501, kSlashRune = 502, kTalent = 701;

    void LoadSkillData()
    {
        LoadSkills(
            new[] { Essence(kSlash, 1, 601), Essence(kSlashRune, 1, 601), Essence(kTalent, 3, 602) },
            new[] { Learn(601, 1, new[] { 100, 200, 300 }, new int[0]), Learn(602, 5, new[] { 10, 20, 30 }, new[] { 1, 2, 3 }) });
        // The host's profession: button 1 holds the slash (rune 0) or its rune (rune 1).
        string xml = "<SkillShortcutList><shortcutSet id=\"1\"><macro id=\"1\">"
            + "<rune id=\"0\" defaultSkillId=\"" + kSlash + "\"/><rune id=\"1\" defaultSkillId=\"" + kSlashRune + "\"/>"
            + "</macro></shortcutSet><profession id=\"" + UEGlobal.GetHostPlayer().Profession + "\" name=\"p\">"
            + "<branch branch=\"0\" shortcutsetID=\"1\"/></profession></SkillShortcutList>";
        Assert.True(UEXmlConfigMan.GetInstance().GetConfig<UESkillShortcutConfig>(UEXmlConfigMan.ConfigType.SkillShortcut).LoadXml(xml));
    }

    [Fact]
    public void SkillAndRuneCommandsUpdateTheSkillsAndTheSkillTabShowsThem()
    {
        LoadSkillData();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        host.Level = 10;

        // The host's skills as the server sends them after entering the world.
        UEGSS2CHostSkillData data = new UEGSS2CHostSkillData
        {
            skillData = new[] { new UEGSS2CHostSkillData.SkillData { idSkill = kSlash, level = 2 } }
        };
        Assert.Equal(0, Feed(data));
        Assert.Equal(2, UEGlobal.GetHostUserSkill().GetSkillLevel(kSlash));

        // The skill screen opens on its active-skill tab, which shows button 1's skill.
        UEGlobal.GetUIMan().OpenDialog<DlgSkillMain>(true);
        DlgSkillActive tab = UEGlobal.GetUIMan().GetDialog<DlgSkillActive>();
        Assert.True(tab.IsShow());
        Assert.Equal(kSlash, tab.GetSelSkillID());
        Assert.Equal("Lv.2", tab._lv.text);
        Assert.Equal("300", tab._upgradeCostMoney.text);

        // Its rune 1 asked for, then activated: the tab shows it (not learned yet) and the bar holds it.
        tab.transform.Find("_runeBtn1").GetComponent<DlgButton>().SimulateClick();
        Assert.Equal(kSlashRune, Assert.IsType<UEGSC2SActivateRuneSkill>(Assert.Single(Sent())).skill_id);
        UEC2SCmd.GetCmdCache().RemoveAllCmds();
        Assert.Equal(0, Feed(new UEGSS2CActivateRuneSkillRe { skill_type = 0, skill_id = kSlashRune }));
        Assert.Equal(kSlashRune, tab.GetSelSkillID());
        Assert.Equal("Lv.0", tab._lv.text);
        UEShortcutSkill shortcut = UEShortcutMan.Get().GetNormalSCSet().GetShortcut(1) as UEShortcutSkill;
        Assert.Null(shortcut.GetSkill());
        Assert.False(shortcut.IsCurrentSkillDefault());

        // Learned: the learn answer updates the skill list, the tab and the bar.
        Assert.Equal(0, Feed(new UEGSS2CHostLearnSkill { skill_id = kSlashRune, real_level = 1, base_level = 1 }));
        Assert.Equal("Lv.1", tab._lv.text);
        Assert.Equal(kSlashRune, UEGlobal.GetActiveSkillID(1).GetSkillID());

        // Raising it asks the server once the host has the money.
        tab._upgradeBtn.SimulateClick();
        Assert.Empty(Sent());
        UEGlobal.GetHostTreasure().Money = 1000;
        tab._upgradeBtn.SimulateClick();
        UEGSC2SLearnSkill learn = Assert.IsType<UEGSC2SLearnSkill>(Assert.Single(Sent()));
        Assert.Equal(kSlashRune, learn.skill_id);
        Assert.False(learn.to_max);

        // All at once: the learned skills of the buttons, then their new levels from the answer.
        UEC2SCmd.GetCmdCache().RemoveAllCmds();
        tab._upgradeAllBtn.SimulateClick();
        Assert.Equal(new[] { kSlashRune }, Assert.IsType<UEGSC2SBatchLearnSkill>(Assert.Single(Sent())).skill_ids);
        UEGSS2CBatchLearnSkillRe raised = new UEGSS2CBatchLearnSkillRe { learn_pair = new[] { new UEGSS2CBatchLearnSkillRe.Learn_pairInfo { skill_id = kSlashRune, base_level = 2 } } };
        Assert.Equal(0, Feed(raised));
        Assert.Equal("Lv.2", tab._lv.text);

        // A passive skill held is listed on the league skill page; its learn button asks to raise
        // it, and the answer redraws the page.
        Feed(new UEGSS2CHostSkillData { skillData = new[] { new UEGSS2CHostSkillData.SkillData { idSkill = kTalent, level = 1 } } });
        UEC2SCmd.GetCmdCache().RemoveAllCmds();
        DlgLeagueSkill league = UEGlobal.GetUIMan().OpenDialog<DlgLeagueSkill>(false);
        league._skillList.SelectCell(0, true);
        league._learnBtn.SimulateClick();
        Assert.Equal(kTalent, Assert.IsType<UEGSC2SLearnSkill>(Assert.Single(Sent())).skill_id);
        Assert.Equal(0, Feed(new UEGSS2CHostLearnSkill { skill_id = kTalent, real_level = 2, base_level = 2 }));
        Assert.EndsWith("Lv.2", UEMonoTools.GetComponentInChildren<UILabel>(league._skillList.GetCell(0).gameObject, true, true).text);
    }

    [Fact]
    public void SkillAtThePlayersLevelIsNotRaised()
    {
        LoadSkillData();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        host.Level = 2;
        UEGlobal.GetHostTreasure().Money = 1000;
        Feed(new UEGSS2CHostSkillData { skillData = new[] { new UEGSS2CHostSkillData.SkillData { idSkill = kSlash, level = 2 } } });

        UEGlobal.GetUIMan().OpenDialog<DlgSkillMain>(true);
        UEGlobal.GetUIMan().GetDialog<DlgSkillActive>()._upgradeBtn.SimulateClick();
        Assert.Empty(Sent());
    }

    [Fact]
    public void PassiveTalentRulesUnlockLevelPremiseCostsAndRelatedLimit()
    {
        LoadSkillData();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UEPassiveSkillMan passiveMan = UEGlobal.GetPassiveSkillMan();
        // A talent tied to the slash: unlocked once the slash is at 2, at most one level above it.
        UESkillPassive talent = new UESkillPassive(new CHARACTER_CLASS_CONFIG.PASSIVE_SKILL
        {
            skill_id = kTalent, premise_skill_id = kSlash, premise_skill_level = 2, related_skill_id = kSlash, related_skill_enhance_lvl = 1
        });
        passiveMan.mPassiveSkills[0] = talent;
        Feed(new UEGSS2CHostSkillData { skillData = new[] { new UEGSS2CHostSkillData.SkillData { idSkill = kSlash, level = 1 } } });

        host.Level = 4;
        Assert.True(talent.IsLocked());
        Assert.Equal(5, talent.GetUnlockLevel());
        Assert.False(passiveMan.CheckPassiveSkillUpGrade(0));       // below the unlock level
        host.Level = 5;
        Assert.False(passiveMan.CheckPassiveSkillUpGrade(0));       // the slash is only at 1
        Feed(new UEGSS2CHostLearnSkill { skill_id = kSlash, real_level = 2, base_level = 2 });
        Assert.True(passiveMan.CheckPassiveSkillUpGrade(0));

        // Unlocked at 1: the next level costs the learn record's second price.
        talent.SetSkillLevel(1);
        Assert.Equal(20, talent.GetUpgradeCostMoney());
        Assert.Equal(2, talent.GetUpgradeCostLeagueContribute());
        // At the slash's level plus one it goes no further; past the table it costs nothing.
        talent.SetSkillLevel(3);
        Assert.Equal(3, talent.GetMaxLevelLimit());
        Assert.False(talent.CanUnlockOrUpgrade());
        Assert.Equal(0, talent.GetUpgradeCostMoney());
    }

    [Fact]
    public void UnlearnedUnlockedSkillLightsTheMenusSkillButton()
    {
        LoadSkillData();
        UEGlobal.GetHostPlayer().Level = 10;
        UEGlobal.GetSkillRuneMan().UnlockSkills();
        DlgMainMenu menu = UEGlobal.GetUIMan().OpenDialog<DlgMainMenu>(false);
        Assert.True(RunUntil(() => menu._skillButton.IsRedPointNodeShow()));

        // both skills of the set learned: the dot goes
        Feed(new UEGSS2CHostSkillData { skillData = new[] { new UEGSS2CHostSkillData.SkillData { idSkill = kSlash, level = 1 }, new UEGSS2CHostSkillData.SkillData { idSkill = kSlashRune, level = 1 } } });
        Assert.True(RunUntil(() => !menu._skillButton.IsRedPointNodeShow()));
    }

    [Fact]
    public void SkillButtonCastsItsSkillOnTheTarget()
    {
        LoadSkillData();
        Feed(new UEGSS2CHostSkillData { skillData = new[] { new UEGSS2CHostSkillData.SkillData { idSkill = kSlash, level = 1 } } });
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        long wolf = UENetDef.OBJPREFLAG_NPC | 81;
        host.UCSelectTarget(wolf);

        // the main screen's skill button 1
        UEGlobal.GetUIMan().GetDialog<DlgMainSkill>()._skillBtns[1].SimulateClick();
        UEGSC2SCastSkill cast = Assert.IsType<UEGSC2SCastSkill>(Assert.Single(Sent()));
        Assert.Equal(kSlash, cast.skill_id);
        Assert.Equal(wolf, cast.target);
        Assert.True(host.PrepareFighting);
    }

    [Fact]
    public void CastShowsTheSkillsFirstProcessForItsActionTime()
    {
        // a skill of one process (id 900) whose action plays 300 ms
        LoadSkills(new Action<BinaryWriter>[] { w => { w.Write(kSlash + 10u); w.Write(1); w.Write(0); w.Write(0u); w.Write(0f); w.Write(1); w.Write(900u); } },
            new Action<BinaryWriter>[0],
            w => { w.Write(900u); w.Write("slash"); w.Write(0); w.Write(1); w.Write(0); w.Write(0); w.Write(0f); w.Write(300); w.Write(""); w.Write(""); });
        Feed(new UEGSS2CHostSkillData { skillData = new[] { new UEGSS2CHostSkillData.SkillData { idSkill = kSlash + 10, level = 1 } } });
        UEHostPlayer host = UEGlobal.GetHostPlayer();

        Assert.True(host.skillHandeler.CastSkill(kSlash + 10, false, 0, true));
        Assert.True(host.FSM.SkillVisual.IsCurSkillValid());
        host.Tick(200);
        Assert.True(host.FSM.SkillVisual.IsCurSkillValid());
        host.Tick(200);
        Assert.False(host.FSM.SkillVisual.IsCurSkillValid());
    }

    // the perfusion state as the server writes it: current type, chosen type, its addon, its
    // perfusion times, the perfusion value, the last refresh time
    static int FeedPerfusionInfo(int cur, int choose, int value)
    {
        GNET.Common.OctetsStreamLE os = new GNET.Common.OctetsStreamLE();
        os.marshal((ushort)327);
        foreach (int x in new[] { cur, choose, 0, 0, value, 0 }) os.marshal(x);
        return new UEGSCmdHandler().ProcessCmd(Receive(os));
    }

    [Fact]
    public void PerfusionPageShowsTheServersStateAndAsksToPerfuseAndSwitch()
    {
        Assert.Equal(0, FeedPerfusionInfo(1, 1, 40));
        UEGlobal.GetUIMan().OpenDialog<DlgSkillPerfusionTab>(false);
        DlgSkillPerfusion page = Shown<DlgSkillPerfusion>();
        Assert.NotNull(Shown<DlgSkillBlood>());
        Assert.Equal("40", page._perfusionValue.text);

        page._perfusionBtn.SimulateClick();
        UEGSC2SBloodPerfusionOperation op = Assert.IsType<UEGSC2SBloodPerfusionOperation>(Assert.Single(Sent()));
        Assert.Equal(new[] { DlgSkillPerfusion.OP_PERFUSION, 1 }, new[] { op.op, op.skill_type });

        // the chosen type is the current one: nothing to switch; another one is switched to
        page._switchBtn.SimulateClick();
        Assert.Single(Sent());
        Assert.Equal(0, FeedPerfusionInfo(1, 3, 40));
        Assert.Equal("3", page._chooseSkillType.text);
        page._switchBtn.SimulateClick();
        Assert.Equal(3, Assert.IsType<UEGSC2SSwitchBloodSKill>(Sent()[1]).skill_type);
    }

    // ---- mounts ----

    const int kHorse = 300;

    static void LoadMountData(params DATA_BASE[] more)
    {
        MOUNT_STAGE_CONFIG stage1 = new MOUNT_STAGE_CONFIG
        {
            id = 310, up_star_need_money = 50, break_next_req_level = 20, break_next_need_money = 80,
            attrs = new[] { new MOUNT_STAGE_CONFIG.Attr { is_open_attr = 1, attr_base = 5 }, new MOUNT_STAGE_CONFIG.Attr { is_open_attr = 0 } }
        };
        MOUNT_STAGE_CONFIG stage2 = new MOUNT_STAGE_CONFIG
        {
            id = 311, up_star_need_money = 60, break_next_req_level = 30,
            attrs = new[] { new MOUNT_STAGE_CONFIG.Attr { is_open_attr = 1 }, new MOUNT_STAGE_CONFIG.Attr { is_open_attr = 1 } }
        };
        MOUNT_CONFIG horse = new MOUNT_CONFIG
        {
            id = kHorse, name = "horse", stage_config_ids = new uint[] { 310, 311 },
            mount_slot = new[] { new MOUNT_CONFIG.MountSlot(), new MOUNT_CONFIG.MountSlot() }
        };
        List<DATA_BASE> records = new List<DATA_BASE> { stage1, stage2, horse };
        records.AddRange(more);
        Assert.True(UEGlobal.GetDataMan().Load(Templates(records.ToArray())));
    }

    static UEGSS2CMountInfo.MountData Horse(int level, params int[] stars)
    {
        return new UEGSS2CMountInfo.MountData { tid = kHorse, level = level, bless = 0.5f, stars = stars, equips = new int[2], cultivate_num = new int[2], quality = new[] { 1, 2 } };
    }

    [Fact]
    public void MountInfoFillsTheHostMountAndUpgradeAndBreakAnswersMoveIt()
    {
        LoadMountData();
        UEHostMount mount = UEGlobal.GetHostMount();

        Assert.Equal(0, Feed(new UEGSS2CMountInfo { switch_tid = kHorse, mounts = new[] { Horse(1, 9, 0) } }));
        Assert.Equal((uint)kHorse, mount.ActiveMount);
        UEHostMount.MountInfo.UnLockMount horse = mount.GetCurMountInfo();
        Assert.Equal(1, horse.MountLevel);
        Assert.Equal(new List<uint> { 1, 2 }, mount.GetMountEquipSlotQuilty(kHorse));
        Assert.Equal(2, mount.GetMountMaxStage(kHorse));
        Assert.False(mount.IsMountStarFull(horse));
        // The second attribute opens at stage 2.
        Assert.Equal(2, mount.GetOpenLevel(kHorse, 1));
        Assert.Equal(2, Assert.Single(mount.GetUnActiveList(kHorse)).activeStage);

        // A star: the open attribute is full, the stage is not the last.
        Assert.Equal(0, Feed(new UEGSS2CMountUpgrade { mount = Horse(1, 10, 0) }));
        Assert.True(mount.IsMountStarFull(mount.GetUnlockMountInfo(kHorse)));
        Assert.False(mount.IsFullMount(mount.GetUnlockMountInfo(kHorse)));

        // The break to the last stage with every star: the mount is full, nothing to raise.
        Assert.Equal(0, Feed(new UEGSS2CMountBreak { mount = Horse(2, 10, 10) }));
        Assert.True(mount.IsFullMount(mount.GetUnlockMountInfo(kHorse)));
        Assert.False(mount.CanMountBeUpgraded(kHorse));
    }

    [Fact]
    public void MountStarNeedsTheStageLevelAndMoneyAndRidingNeedsAnUnlockedMount()
    {
        LoadMountData();
        UEHostMount mount = UEGlobal.GetHostMount();
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        Feed(new UEGSS2CMountInfo { switch_tid = kHorse, mounts = new[] { Horse(1, 3, 0) } });

        host.Level = 10;
        Assert.Equal(UEHostMount.MountCheckResult.MCR_HOST_LEVEL_LOWER, mount.CheckMountUpStarCondition(kHorse, 1));
        host.Level = 20;
        Assert.Equal(UEHostMount.MountCheckResult.MCR_OK, mount.CheckMountUpStarCondition(kHorse, 1));
        Assert.False(mount.CanMountBeUpgraded(kHorse));             // no money
        UEGlobal.GetHostTreasure().Money = 50;
        Assert.True(mount.CanMountBeUpgraded(kHorse));

        // Riding a mount the host lacks sends nothing; its own horse goes out as a ride request.
        mount.RequestMount((int)UEPlayerDef.MOUNT_REQUEST_TYPE.MOUNT, 999);
        Assert.Empty(Sent());
        mount.RequestMount((int)UEPlayerDef.MOUNT_REQUEST_TYPE.MOUNT, kHorse);
        UEGSC2SMountRide ride = Assert.IsType<UEGSC2SMountRide>(Assert.Single(Sent()));
        Assert.Equal(1, ride.type);
        Assert.Equal(kHorse, ride.mount_id);
    }

    [Fact]
    public void MountEquipmentAnswersFillTheSlots()
    {
        LoadMountData();
        UEHostMount mount = UEGlobal.GetHostMount();
        Feed(new UEGSS2CMountInfo { mounts = new[] { Horse(1, 0, 0) } });

        Feed(new UEGSS2CMountEquipResult { mount_id = kHorse, slot = 1, equip_id = 4100 });
        Assert.Equal(4100, mount.GetMountEquipIdBySlotPos(kHorse, 1));
        Feed(new UEGSS2CMountEquipUpgradeResult { mount_id = kHorse, slot = 1, equip_id = 4101, power = 7 });
        Assert.Equal(4101, mount.GetMountEquipIdBySlotPos(kHorse, 1));
        Assert.Equal(7, mount.MountequipPower);
        Feed(new UEGSS2CMountUnloadEquipResult { mount_id = kHorse, slot = 1 });
        Assert.Equal(0, mount.GetMountEquipIdBySlotPos(kHorse, 1));

        // On the seal page an empty slot of the full horse opens the picker, which puts the shipped
        // saddle in.
        Feed(new UEGSS2CMountBreak { mount = Horse(2, 10, 10) });
        FeedPack(IVTR_TYPE.IVTR_NORMAL_PACK, 8, new[] { 4, 13003, 0, 1, 0 });
        DlgMountSeal seal = UEGlobal.GetUIMan().OpenDialog<DlgMountSeal>(false);
        seal.InitDisPlayDataAndPanel();
        // the third slot, past the horse's two, offers no unlay
        Assert.False(seal.MountEquipSlotGridView.GetCell(2).GetComponent<DlgMountEquipSlotItem>().UnlayBtn.gameObject.activeSelf);
        seal.MountEquipSlotGridView.SelectCell(0, true);
        DlgMountEquipSelect picker = seal.GetDialog<DlgMountEquipSelect>();
        Assert.True(picker.IsShow());
        picker.EquipBtn.SimulateClick();
        UEGSC2SMountEquip put = Assert.IsType<UEGSC2SMountEquip>(Assert.Single(Sent()));
        Assert.Equal(new[] { kHorse, 0, 4 }, new[] { put.mount_id, put.slot, put.pack_index });
        // The fit's and the unlay's replies redraw the seal page's slot.
        Feed(new UEGSS2CMountEquipResult { mount_id = kHorse, slot = 0, equip_id = 13003 });
        DlgMountEquipSlotItem slot0 = seal.MountEquipSlotGridView.GetCell(0).GetComponent<DlgMountEquipSlotItem>();
        Assert.True(slot0.EquipId == 13003 && slot0.UnlayBtn.gameObject.activeSelf);
        Feed(new UEGSS2CMountUnloadEquipResult { mount_id = kHorse, slot = 0 });
        slot0 = seal.MountEquipSlotGridView.GetCell(0).GetComponent<DlgMountEquipSlotItem>();
        Assert.True(slot0.EquipId == 0 && !slot0.UnlayBtn.gameObject.activeSelf);
        // The mount page's slot shows the fitted saddle too, and its unlay button asks for the unlay.
        DlgMount page = UEGlobal.GetUIMan().OpenDialog<DlgMount>(false);
        page.InitDisPlayDataAndPanel(MountDisPlayType.All);
        Feed(new UEGSS2CMountEquipResult { mount_id = kHorse, slot = 0, equip_id = 13003 });
        slot0 = page.MountEquipSlotGridView.GetCell(0).GetComponent<DlgMountEquipSlotItem>();
        Assert.True(slot0.EquipId == 13003 && slot0.IconSprite.gameObject.activeSelf && slot0.UnlayBtn.gameObject.activeSelf);
        slot0.UnlayBtn.SimulateClick();
        Assert.Equal(kHorse, Assert.IsType<UEGSC2SMountUnloadEquip>(Sent()[1]).mount_id);

        // A slot's cultivation: its quality rising is told apart from its progress only.
        UEGSS2CMountEquipSlotCultivateRe re = new UEGSS2CMountEquipSlotCultivateRe { mountId = kHorse, slot = 0, cultivate_num = 40, quality = 1 };
        Assert.Equal(DlgMountSealUpgrade.SlotUpgradeResult.LevelUp, mount.OnMsgMountSlotUpgrade(re));
        re.quality = 2;
        Assert.Equal(DlgMountSealUpgrade.SlotUpgradeResult.QualityUp, mount.OnMsgMountSlotUpgrade(re));
        Assert.Equal(DlgMountSealUpgrade.SlotUpgradeResult.NoChange, mount.OnMsgMountSlotUpgrade(re));
        Assert.Equal(new List<int> { 40, 0 }, mount.GetActiveMountSlotAddonPercent(kHorse));
    }

    // ---- wings ----

    [Fact]
    public void WingTrainAnswerUpdatesTheHostWing()
    {
        WING_UPGRADE_CONFIG up = new WING_UPGRADE_CONFIG
        {
            id = 810, up_req_item = new[] { new WING_UPGRADE_CONFIG.UpReqItem() },
            attr_item = new WING_UPGRADE_CONFIG.AttrItem[10]
        };
        for (int i = 0; i < 10; i++) up.attr_item[i] = new WING_UPGRADE_CONFIG.AttrItem { incr_attr_each_up = 15, is_open_attr = 1, attr_max_num = 4 };
        Assert.True(UEGlobal.GetDataMan().Load(Templates(up, new WING_CONFIG { id = 800, name = "wing", upgrade_tid = 810 })));
        UEHostWing wing = UEGlobal.GetHostUser().HostWing;

        UEGSS2CWingInfo info = new UEGSS2CWingInfo
        {
            wingID = 800, go_ahead = 1, num = 1,
            Info = new[] { new UEGSS2CWingInfo.InfoInfo { tid = 800, stage = 1, sub_level = new int[10], quenchingInfos = new UEGSS2CWingInfo.QuenchInfo[0] } }
        };
        Assert.Equal(0, Feed(info));
        Assert.NotNull(wing.GetUnlockInfo(800));

        int[] sub = new int[10];
        sub[2] = 4;
        Assert.Equal(0, Feed(new UEGSS2CWingTrain_Re { wingID = 800, sub_level = sub, item_index = 0 }));
        Assert.Equal(60, wing.GetUnlockInfo(800).attrValue[2]);
    }

    // ---- servants ----

    [Fact]
    public void ServantSummonIsRefusedWithoutAnOpenSlot()
    {
        UEHostServant servant = UEGlobal.GetHostServant();
        servant.SummonLocationNum = 0;
        servant.RequestSummonServant(77);
        Assert.Empty(Sent());
    }

    // ---- horcrux ----

    [Fact]
    public void LatticeNodeAnswerUnlocksTheNodeAndLinksSameColouredEdges()
    {
        // A horcrux of the horcrux table, as the lattice manager builds its lattice from it.
        Assert.True(UEGlobal.GetUIDataMan().GetExcel(UIDataType.Horcrux).LoadData(new List<string> { "1\t0\t900\t0\t910\t0" }));
        UEHostHorcruxLattice latticeMan = UEGlobal.GetHostHorcruxLatticeMan();
        Assert.True(latticeMan.Init());
        UEHostHorcruxLattice.Lattice lattice = latticeMan.GetLatticeByHorcruxID(900);
        Assert.Equal(UEHostHorcruxLattice.LatticeNodeState.Locked, latticeMan.GetLatticeNodeByID(lattice, 3).state);
        Assert.False(latticeMan.CanUpgradeNode(900, 3));

        // Its lattice page, every node open in its lattice record: a click on node 3 chooses it,
        // whose unlock button asks for it once the horcrux is unlocked.
        UEGlobal.GetHostHorcruxMan().UnlockHorcrux(900);
        LoadData(Section(DATA_TYPE.DT_LATTICE_HORCRUX_CONFIG, w =>
        {
            w.Write(910u); w.Write("lattice"); w.Write(900);
            for (int i = 0; i < 8; i++) { w.Write(1); w.Write(new byte[4 * 4]); }
            w.Write(new byte[15 * 16 + 27 * 4]);
        }));
        DlgHorcruxLattice page = UIManager.Instance.OpenDialog<DlgHorcruxLattice>();
        page.InitDisPlayDataAndPanel();
        page.Nodes[2].response_button.SimulateClick();
        // the locked node offers its unlock, not the forge and attribute parts
        Assert.True(page.HorcruxBeforeUnlockObj.activeInHierarchy);
        Assert.False(page.HorcruxForgeObj.activeSelf || page.HorcruxAttrObj.activeSelf);
        page.UnlockBtn.SimulateClick();
        Assert.Equal(3, Assert.IsType<UEGSC2SHorcruxLatticeNodeUnlock>(Assert.Single(Sent())).node_id);

        // The server's unlock answer: node 3 open, link 1 joining two edges of the same colour.
        UEGSS2CHorcruxLattice_Re re = new UEGSS2CHorcruxLattice_Re
        {
            op_type = 1, horcrux_id = 900, node_id = 3,
            unlocked_node_size = 1, node_info = new[] { new UEGSS2CHorcruxLattice_Re.nodeInfo { node_id = 3, node_level = 0 } },
            link_size = 1,
            link_info = new[] { new UEGSS2CHorcruxLattice_Re.linkInfo { link_id = 1, edge_size = 2, edge = new[]
            {
                new UEGSS2CHorcruxLattice_Re.linkInfo.edges { edge_id = 9, edge_color = 2 },
                new UEGSS2CHorcruxLattice_Re.linkInfo.edges { edge_id = 14, edge_color = 2 },
            } } },
        };
        Assert.Equal(0, new UEGSCmdHandler().ProcessCmd(re));
        Assert.Equal(UEHostHorcruxLattice.LatticeNodeState.Unlocked, latticeMan.GetLatticeNodeByID(lattice, 3).state);
        UEHostHorcruxLattice.LatticeLink link = latticeMan.GetLatticeLinkByID(lattice, 1);
        Assert.True(link.isActivated);
        Assert.Equal((UEHostHorcruxLattice.EdgeColor)2, link.color);
    }
    // ---- the wing and mount dialogs ----

    [Fact]
    public void WingDialogUpgradeButtonSendsTheTrainRequestAndItsAnswerIsShown()
    {
        WING_UPGRADE_CONFIG up = new WING_UPGRADE_CONFIG
        {
            id = 810, up_req_item = new[] { new WING_UPGRADE_CONFIG.UpReqItem { up_req_item_tid = 1881, up_req_item_num = 1 } }, attr_item = new WING_UPGRADE_CONFIG.AttrItem[10]
        };
        for (int i = 0; i < 10; i++) up.attr_item[i] = new WING_UPGRADE_CONFIG.AttrItem { attr_base = 7, incr_attr_each_up = 15, is_open_attr = i < 2 ? 1 : 0, attr_max_num = 60 };
        // the wing's two quenching points, a material raising the chance to full
        WING_QUENCHING_CONFIG quench = new WING_QUENCHING_CONFIG { id = 820, quench_point_count = 2, suc_prob_uint = 1 };
        Assert.True(UEGlobal.GetDataMan().Load(Templates(up, quench, new COMMON_MATERIAL_ESSENCE { id = 1881, name = "fire", item_prop = new ITEM_PROP { pile_num_max = 99 } }, new WING_CONFIG { id = 800, name = "wing", upgrade_tid = 810, quenching_tid = 820, time_limit_active = new[] { new WING_CONFIG.TimeLimitActive(), new WING_CONFIG.TimeLimitActive() } })));
        FeedPack(IVTR_TYPE.IVTR_NORMAL_PACK, 8, new[] { 0, 1881, 0, 3, 0 });
        Assert.True(UEGlobal.GetUIDataMan().GetExcel(UIDataType.Wing).LoadData(new List<string> { "1\t0\t800\t1\t0\t\t1\t" + (int)WING_UI_TYPE.Wing }));
        Feed(new UEGSS2CWingInfo
        {
            wingID = 800, go_ahead = 1, num = 1,
            Info = new[] { new UEGSS2CWingInfo.InfoInfo { tid = 800, stage = 1, sub_level = new int[10], quenchingInfos = new UEGSS2CWingInfo.QuenchInfo[0] } }
        });

        // Opened as the wing screen's training tab opens it: the wing in training is shown.
        DlgWing dlg = UEGlobal.GetUIMan().OpenDialog<DlgWing>();
        dlg.InitWingDisPlayType(WING_UI_TYPE.Wing);
        Assert.Equal(800, dlg.mCurSelWingID);
        Assert.Equal("+0", dlg.AttrValueUpgrade[1].text);
        Assert.Equal("[b]3/1", dlg.ItemNumLst[0].text);

        dlg.UpgradeBtn.SimulateClick();
        UEGSC2SWingTrain train = Assert.IsType<UEGSC2SWingTrain>(Assert.Single(Sent()));
        Assert.Equal(800u, train.wing_id);
        Assert.False(train.use_item);

        // The answer: the second attribute trained twice.
        int[] sub = new int[10];
        sub[1] = 2;
        Assert.Equal(0, Feed(new UEGSS2CWingTrain_Re { wingID = 800, sub_level = sub }));
        Assert.Equal("+30", dlg.AttrValueUpgrade[1].text);
        Assert.Equal(0.5f, dlg.AttrProgressBarUpgrade[1].value);

        // The refinement page, for a wing at stage 2: a click on its first point opens it; a
        // material put in, the quench is sent and its result saved.
        Feed(new UEGSS2CWingInfo
        {
            wingID = 800, go_ahead = 1, num = 1,
            Info = new[] { new UEGSS2CWingInfo.InfoInfo { tid = 800, stage = 2, sub_level = sub, quenchingInfos = new UEGSS2CWingInfo.QuenchInfo[0] } }
        });
        DlgWingRefinement refine = UEGlobal.GetUIMan().OpenDialog<DlgWingRefinement>(false);
        refine.InitWingDisPlayType(WING_UI_TYPE.Wing);
        Assert.False(refine.QuenchingMaterialOperationBtns_Nodes[0].activeSelf);
        refine.QuenchingPointParent_Node.transform.Find("QuenchingPointPrefab_Prefab00").GetComponent<DlgWingQuenchingPoint>().PointBtn.SimulateClick();
        Assert.True(refine.QuenchingMaterialOperationBtns_Nodes[0].activeSelf);
        UEGlobal.GetHostTreasure().Money = 100;
        refine.IncreaseMaterial_Btns[0].SimulateClick();
        Assert.Equal("1/3", refine.QuenchingMaterialNum_Labels[0].text);
        refine.Quenching_Btn.SimulateClick();
        UEGSC2SWingQuenching sent = Assert.IsType<UEGSC2SWingQuenching>(Sent()[1]);
        Assert.Equal(new[] { 800, 0, 1 }, new[] { sent.wingTid, sent.pointIndex, sent.elementWings[0] });
        Assert.Equal(0, new UEGSCmdHandler().ProcessCmd(new UEGSS2CWingQuenchRe { wing_tid = 800, success = 0, pointIndex = 0, type = 1, value = 5 }));
        refine.QuenchingResultSave_Btn.SimulateClick();
        Assert.True(Assert.IsType<UEGSC2SWingQuenchingResultConfirm>(Sent()[2]).isSave);
    }

    [Fact]
    public void MountDialogShowsTheSelectedMountsStageProgress()
    {
        LoadMountData();
        Feed(new UEGSS2CMountInfo { switch_tid = kHorse, mounts = new[] { Horse(1, 3, 0) } });

        // Opened as the mount screen's first tab opens it: the horse is selected, at stage 1 of 2.
        DlgMount dlg = UEGlobal.GetUIMan().OpenDialog<DlgMount>(false);
        dlg.InitDisPlayDataAndPanel(MountDisPlayType.All);
        Assert.True(dlg.ProgressRoot[0].activeSelf);
        Assert.False(dlg.ProgressRoot[2].activeSelf);
        Assert.Equal("1", dlg.ProgressRootSprite1[1].text);
        Assert.True(dlg.ProgressRootSprite1[4].gameObject.activeSelf);
        Assert.Equal("2", dlg.ProgressRootSprite1[4].text);
        Assert.False(dlg.ProgressRootSprite1[5].gameObject.activeSelf);

        // its stars full, the break page is shown and its button asks for the break
        Assert.Equal(0, Feed(new UEGSS2CMountUpgrade { mount = Horse(1, 10, 0) }));
        Assert.True(dlg.BreakBtn.gameObject.activeInHierarchy);
        dlg.BreakBtn.SimulateClick();
        Assert.Equal(kHorse, Assert.IsType<UEGSC2SMountBreak>(Assert.Single(Sent())).mount_id);

        // a break's answer shows its success tip
        Assert.Equal(0, Feed(new UEGSS2CMountBreak { mount = Horse(2, 3, 0) }));
        Assert.True(RunUntil(() => UIManager.Instance.GetDialog<DlgTipMan>()?._tipLabel.text == UEGlobal.GetString("MOUNT_BREAK_SUCCEED"), 100));
    }
}
