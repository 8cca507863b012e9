using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GNET;
using GNET.Common;
using Xunit;

// The host's items, equipment, gems, skins, titles and properties: the game started, logged in to
// a server stand-in of our own and in the world; the server's replies are fed to the first-commit
// command handler, and the client's requests are read from the stand-in's log.
public class HostItemTests : TestGame
{
    // ---- the server's side ----

    const uint kHerb = 1001, kSword = 2001;

    // The templates the tests' items come from, loaded by the game's own template loader (no
    // configs: UEDataUtil keeps those for the process).
    static void LoadTemplates(params DATA_BASE[] more)
    {
        COMMON_MATERIAL_ESSENCE herb = new COMMON_MATERIAL_ESSENCE { id = kHerb, name = "Herb", item_prop = new ITEM_PROP { pile_num_max = 99, sell_price = 3 } };
        List<DATA_BASE> all = new List<DATA_BASE> { herb };
        all.AddRange(more);
        Assert.True(UEGlobal.GetDataMan().Load(Templates(all.ToArray())));
    }

    // The worn equipment comes with each piece's detail: here at most a sword in the weapon slot,
    // its gem holes (ids, 0 for an empty one) as the detail's inlay block.
    static void FeedEquipment(params uint[] holes)
    {
        OctetsStreamLE os = new OctetsStreamLE();
        os.marshal(holes.Length > 0 ? 1 : 0);
        if (holes.Length > 0)
        {
            foreach (int x in new[] { (int)EQUIPMENT_SLOT.WEAPON, (int)kSword, 0, 1, 0 }) os.marshal(x);
            MemoryStream ms = new MemoryStream();
            BinaryWriter b = new BinaryWriter(ms);
            b.Write((ushort)1); b.Write((ushort)1);
            b.Write((sbyte)3); b.Write((sbyte)0); b.Write((sbyte)(1 + 4 * holes.Length)); b.Write((sbyte)0);
            b.Write((byte)holes.Length);
            foreach (uint h in holes) b.Write(h);
            byte[] detail = ms.ToArray();
            os.marshal(detail.Length);
            foreach (byte x in detail) os.marshal(x);
        }
        Assert.Equal(0, Feed(new UEGSS2CSelfInventoryDetailData { location = (int)IVTR_TYPE.IVTR_EQUIPMENT, inv_size = (int)EQUIPMENT_SLOT.SIZE, content = os.getBytes() }));
    }

    byte[] WaitSent(int id)
    {
        List<byte[]> got = null;
        Assert.True(RunUntil(() => (got = Sent(id)).Count > 0, 100), Log());
        return got[got.Count - 1];
    }

    // The equipment template: a level-10 weapon any profession and gender may wear.
    static EQUIPMENT_ESSENCE Sword(int level = 10)
    {
        return new EQUIPMENT_ESSENCE
        {
            id = kSword, name = "Sword", item_prop = new ITEM_PROP { pile_num_max = 1, sell_price = 20 },
            require_level = level, require_gender = 2, character_combo_id = 0xFFFFFFFF, equip_mask = 1, gem_slot_num = 2,
            ext_ID = 60, id_enhance_data_conf = 61, decompose_conf_id = 62,
        };
    }

    // the message box comes up on a later frame
    void ClickOk()
    {
        DlgMsgBox box = null;
        Assert.True(RunUntil(() => (box = UIManager.Instance.GetDialog<DlgMsgBox>()) != null && box.IsShow(), 10));
        box._okButton.SimulateClick();
    }

    static OctetsStreamLE Read(byte[] cmd)
    {
        OctetsStreamLE os = new OctetsStreamLE(new Octets(cmd));
        os.unmarshal_ushort();
        return os;
    }

    // ---- inventory ----

    [Fact]
    public void InventoryFromTheServerShowsInTheBagAndSells()
    {
        EnterWorld("hosta");
        LoadTemplates();
        FeedPack(IVTR_TYPE.IVTR_EQUIP_PACK, 32);
        FeedPack(IVTR_TYPE.IVTR_MINION_PACK, 32);
        FeedPack(IVTR_TYPE.IVTR_NORMAL_PACK, 40, new[] { 3, (int)kHerb, 0, 5, 0 });

        UEIvtrItem herb = UEGlobal.GetPackItem(IVTR_TYPE.IVTR_NORMAL_PACK, 3);
        Assert.Equal("Herb", herb.Name);
        Assert.Equal(5, herb.Count);

        // the bag button of the main screen opens the bag; its third tab is the normal pack
        UIManager.Instance.GetDialog<DlgMain>().BagBtn.SimulateClick();
        DlgInventory inv = UIManager.Instance.GetDialog<DlgInventory>();
        Assert.True(inv.IsShow());
        inv._tabView.SelectCell(2);
        Assert.Equal(IVTR_TYPE.IVTR_NORMAL_PACK, inv.CurPackType);
        // its tab tells how full the pack is
        Assert.Equal("1/40", inv._tabView.GetCell(2).GetCellComponent<UILabel>(1).text);

        // a tap on the cell shows the item's hover; selling it asks first, then tells the server
        inv._girdView.SelectCell(3);
        DlgItemHover hover = UIManager.Instance.GetDialog<DlgItemHover>();
        Assert.Same(herb, hover.GetItem());
        hover.GetDialog<DlgItemHoverOperation>().SellBtn.SimulateClick();
        ClickOk();
        OctetsStreamLE sell = Read(WaitSent(new UEGSC2SItemToMoney().idCmd));
        Assert.Equal((byte)IVTR_TYPE.IVTR_NORMAL_PACK, sell.unmarshal_byte());
        Assert.Equal(3, sell.unmarshal_short());
        Assert.Equal(kHerb, sell.unmarshal_uint());
        Assert.Equal(5, sell.unmarshal_int());
        Assert.Null(UIManager.Instance.GetDialog<DlgItemHover>());

        // the server takes the items: the slot empties
        Assert.Equal(0, Feed(new UEGSS2CPlayerDropItem { where = (int)IVTR_TYPE.IVTR_NORMAL_PACK, index = 3, count = 5 }));
        Assert.Null(UEGlobal.GetPackItem(IVTR_TYPE.IVTR_NORMAL_PACK, 3));
    }

    [Fact]
    public void ArrangeMergesPilesThenSortsAndCoolsDown()
    {
        EnterWorld("hosta");
        LoadTemplates();
        FeedPack(IVTR_TYPE.IVTR_NORMAL_PACK, 4, new[] { 0, (int)kHerb, 0, 90, 0 }, new[] { 2, (int)kHerb, 0, 20, 0 }, new[] { 3, (int)kHerb, 0, 5, 0 });
        UEHostPackSet packs = UEGlobal.GetHostPackSet();
        Assert.True(packs.CheckPackRoom(1));
        Assert.False(packs.CheckPackRoom(2));
        Assert.False(packs.CheckPackRoom(0, 1));

        // the bag's arrange button: 9 of slot 2 fill slot 0 up to 99, slot 3 joins slot 2
        UIManager.Instance.GetDialog<DlgMain>().BagBtn.SimulateClick();
        DlgInventory inv = UIManager.Instance.GetDialog<DlgInventory>();
        inv._tabView.SelectCell(2);
        inv._arrangeBtn.SimulateClick();
        OctetsStreamLE moves = Read(WaitSent(new UEGSC2SMoveMultiItem().idCmd));
        Assert.Equal((int)IVTR_TYPE.IVTR_NORMAL_PACK, moves.unmarshal_int());
        Assert.Equal(2, moves.unmarshal_int());
        Assert.Equal(new[] { 2, 0, 9, 3, 2, 5 }, new[] { moves.unmarshal_int(), moves.unmarshal_int(), moves.unmarshal_int(), moves.unmarshal_int(), moves.unmarshal_int(), moves.unmarshal_int() });
        Assert.True(UEGlobal.GetPackItem(IVTR_TYPE.IVTR_NORMAL_PACK, 3).Frozen);
        Assert.True(packs.IsArrangeCoolingdown());

        // the server did both: the piles merge, the items thaw and the sort is asked for
        UEGSS2CMoveMultiItem done = new UEGSS2CMoveMultiItem { where = (int)IVTR_TYPE.IVTR_NORMAL_PACK, req_ok_count = 2 };
        done.req = new[] { new UEGSS2CMoveMultiItem.ReqInfo { src_index = 2, dst_index = 0, amount = 9 }, new UEGSS2CMoveMultiItem.ReqInfo { src_index = 3, dst_index = 2, amount = 5 } };
        Assert.Equal(0, Feed(done));
        Assert.Equal(99, UEGlobal.GetPackItem(IVTR_TYPE.IVTR_NORMAL_PACK, 0).Count);
        Assert.Equal(16, UEGlobal.GetPackItem(IVTR_TYPE.IVTR_NORMAL_PACK, 2).Count);
        Assert.Null(UEGlobal.GetPackItem(IVTR_TYPE.IVTR_NORMAL_PACK, 3));
        Assert.False(UEGlobal.GetPackItem(IVTR_TYPE.IVTR_NORMAL_PACK, 2).Frozen);
        Assert.Equal((int)IVTR_TYPE.IVTR_NORMAL_PACK, Read(WaitSent(new UEGSC2SSortInventory().idCmd)).unmarshal_int());

        // a second arrange while cooling down asks nothing
        int sorts = Sent(new UEGSC2SSortInventory().idCmd).Count;
        inv._arrangeBtn.SimulateClick();
        RunUntil(() => false, 5);
        Assert.Equal(sorts, Sent(new UEGSC2SSortInventory().idCmd).Count);

        // the server's sort puts slot 2's pile into slot 1: the open bag shows it there
        UEGSS2CSortInventory sorted = new UEGSS2CSortInventory { where = (int)IVTR_TYPE.IVTR_NORMAL_PACK };
        sorted.req = new[] { new UEGSS2CSortInventory.ReqInfo { srcIndex = 2, dstIndex = 1 }, new UEGSS2CSortInventory.ReqInfo { srcIndex = 1, dstIndex = 2 } };
        Assert.Equal(0, Feed(sorted));
        Assert.Equal(16, inv._girdView.GetCell(1).GetComponent<DlgInventoryItem>().IvtrItem.Count);
        Assert.Null(inv._girdView.GetCell(2).GetComponent<DlgInventoryItem>().IvtrItem);
    }

    [Fact]
    public void UnlockPageBuysSlotsAndTheBagGrows()
    {
        EnterWorld("hosta");
        FeedPack(IVTR_TYPE.IVTR_NORMAL_PACK, 4);
        DlgInventoryUnlock unlock = UIManager.Instance.OpenDialog<DlgInventoryUnlock>();
        unlock.InitData(10);
        unlock.CurPackType = IVTR_TYPE.IVTR_NORMAL_PACK;
        unlock.setBuyCount(3);
        unlock._buyBtn.SimulateClick();
        OctetsStreamLE req = Read(WaitSent(new UEGSC2SSetInventorySize().idCmd));
        Assert.Equal(new[] { (int)IVTR_TYPE.IVTR_NORMAL_PACK, 7 }, new[] { req.unmarshal_int(), req.unmarshal_int() });
        unlock.Close();
        Assert.Equal(0, Feed(new UEGSS2CPlayerChangeInventorySize { location = (int)IVTR_TYPE.IVTR_NORMAL_PACK, new_size = 7 }));
        Assert.Equal(7, UEGlobal.GetHostPack(IVTR_TYPE.IVTR_NORMAL_PACK).GetSize());
    }

    // ---- equipment ----

    // The sword in the equipment pack's slot 2, put on as the put-on button of its hover does (the
    // equipment hover's parts come with its layout, which the placeholder does not have).
    bool PutOnSword(int level)
    {
        EnterWorld("hosta");
        // a first reinforce for nothing up to level 1 at the host's level; a break down gives 1~2 herbs
        LoadTemplates(Sword(level), new ENHANCE_ADDON_CONFIG { id = 60, ratio_addon = new[] { 0.1f } },
            new ENHANCE_RATIO_CONFIG { id = 61, data_conf = new[] { new ENHANCE_RATIO_CONFIG.DATA_CONF { enhance_ratio_by_level = 0.5f } } },
            new ENHANCE_LEVEL_LIMIT_CONFIG { id = UEDataUtil.ENHANCE_LEVEL_LIMIT_CONFIG_ID, level_limit = new[] { 0, 1 } },
            new EQUIPMENT_DECOMPOSE_CONFIG { id = 62, output_items = new[] { new EQUIPMENT_DECOMPOSE_CONFIG.OUTPUT_ITEM { item_id = (int)kHerb, item_count_min = 1, item_count_max = 2 } } });
        FeedEquipment();
        FeedPack(IVTR_TYPE.IVTR_EQUIP_PACK, 32, new[] { 2, (int)kSword, 0, 1, 0 });
        UEIvtrEquip sword = Assert.IsType<UEIvtrEquip>(UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIP_PACK, 2));
        return sword.Use(IVTR_TYPE.IVTR_EQUIP_PACK, 2, -1);
    }

    [Fact]
    public void PuttingOnEquipmentSwapsItIntoItsSlot()
    {
        Assert.True(PutOnSword(1));
        OctetsStreamLE swap = Read(WaitSent(new UEGSC2SSwapItem().idCmd));
        Assert.Equal((byte)IVTR_TYPE.IVTR_EQUIP_PACK, swap.unmarshal_byte());
        Assert.Equal((byte)IVTR_TYPE.IVTR_EQUIPMENT, swap.unmarshal_byte());
        Assert.Equal(2, swap.unmarshal_short());
        Assert.Equal((short)EQUIPMENT_SLOT.WEAPON, swap.unmarshal_short());

        // the server's swap: the host wears it
        Assert.Equal(0, Feed(new UEGSS2CSwapItem { location1 = (int)IVTR_TYPE.IVTR_EQUIP_PACK, index1 = 2, location2 = (int)IVTR_TYPE.IVTR_EQUIPMENT, index2 = 0, effectLvl = 3 }));
        Assert.Null(UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIP_PACK, 2));
        Assert.Equal(kSword, UEGlobal.GetHostPlayer().GetWeaponID());
        Assert.Equal(kSword, UEGlobal.GetHostPlayer().GetWeaponID(true));

        // the equipment window: the worn sword's slot opens its hover, whose pack part lists the
        // pack's other sword
        FeedPack(IVTR_TYPE.IVTR_EQUIP_PACK, 32, new[] { 5, (int)kSword, 0, 1, 0 });
        DlgEquipMain main = UIManager.Instance.OpenDialog<DlgEquipMain>();
        UIManager.Instance.GetDialog<DlgEquip>()._equipSlots[0].GetComponent<DlgButton>().SimulateClick();
        DlgEquipHover hover = Shown<DlgEquipHover>();
        Assert.True(hover != null, Log());
        Assert.StartsWith("Sword", hover.GetDialog<DlgEquipHoverPack>()._scrollView.GetCell(0).GetComponent<DlgInventoryItem>()._nameLabel.text);
        // its message part shows the worn sword's name
        DlgEquipHoverMsg msg = hover.GetDialog<DlgEquipHoverMsg>();
        Assert.True(msg.IsShow());
        Assert.StartsWith("Sword", msg._inventoryItem._nameLabel.text);
        hover.Close();

        // the reinforce page shows the worn sword's first star and asks to reinforce it; the
        // server's success redraws the stars
        main._gridViewTab.GetCell((int)DlgEquipMain.ChildPanelEnum.reinfore).SimulateClick();
        DlgEquipReinforce reinforce = Shown<DlgEquipReinforce>();
        reinforce._equipGridView.SelectCell(0);
        Assert.Equal("Common_Star_Green", reinforce._starView.GetCell(0).GetComponent<UISprite>().spriteName);
        reinforce._reinforceBtn.SimulateClick();
        OctetsStreamLE req = Read(WaitSent(new UEGSC2SReinforce().idCmd));
        Assert.Equal(new[] { 0, (int)kSword }, new[] { (int)req.unmarshal_ushort(), req.unmarshal_int() });
        Assert.Equal(0, Feed(new UEGSS2CPlayerReinforceResult { op_result = 0, item_index = 0 }));
    }

    [Fact]
    public void EquipmentAboveTheHostsLevelIsNotPutOn()
    {
        Assert.False(PutOnSword(50));
        Assert.Equal(UEIvtrEquip.EQUIP_STATE.LEV, UEGlobal.GetHostPlayer().CanUseEquipment((UEIvtrEquip)UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIP_PACK, 2)));
        RunUntil(() => false, 10);
        Assert.Empty(Sent(new UEGSC2SSwapItem().idCmd));

        // it can be broken down: the forge's decompose page lists it and what it gives; ticked,
        // it is asked for
        UIManager.Instance.OpenDialog<DlgEquipMain>()._gridViewTab.GetCell((int)DlgEquipMain.ChildPanelEnum.forge).SimulateClick();
        Shown<DlgEquipForge>()._tab.GetCell((int)DlgEquipForge.FORGE_CHILD.DECOMPOSE).SimulateClick();
        DlgEquipDecompose dec = Shown<DlgEquipDecompose>();
        Assert.True(dec != null, Log());
        ((UEIvtrEquip)UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIP_PACK, 2)).DBEssence.money_decompose = 5;
        UEGlobal.GetHostTreasure().Money = 5;
        dec._bagGridView.SelectCell(0);
        Assert.Equal("1~2", dec._materialGridView.GetCell(0).GetComponent<DlgInventoryItem>()._countLabel.text);
        dec._decomposeBtn.SimulateClick();
        OctetsStreamLE req = Read(WaitSent(new UEGSC2SDecomposeEquip().idCmd));
        Assert.Equal(1, req.unmarshal_int());
        Assert.Equal(new[] { (int)kSword, 2 }, new[] { (int)req.unmarshal_uint(), (int)req.unmarshal_short() });

        // the server's answer unticks it; ticked again it costs its one fee, which the host has
        Assert.Equal(0, Feed(new UEGSS2CEquipDecompose { result = 0, products = new UEGSS2CEquipDecompose.PRODUCT[0] }));
        dec._bagGridView.SelectCell(0);
        dec._decomposeBtn.SimulateClick();
        Assert.True(RunUntil(() => Sent(new UEGSC2SDecomposeEquip().idCmd).Count == 2, 100), Log());
    }

    [Fact]
    public void PieceWithFewerHolesThanTheWornGemsLeadsToTheGemPage()
    {
        EnterWorld("hosta");
        EQUIPMENT_ESSENCE plain = Sword(1);
        plain.id = kSword + 1;
        plain.gem_slot_num = 1;
        LoadTemplates(Sword(1), plain);
        FeedEquipment(kRuby, kRuby2);
        FeedPack(IVTR_TYPE.IVTR_EQUIP_PACK, 32, new[] { 2, (int)plain.id, 0, 1, 0 });
        UEIvtrEquip piece = (UEIvtrEquip)UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIP_PACK, 2);
        Assert.Equal(UEIvtrEquip.EQUIP_STATE.LESS_GEM_SLOT, UEGlobal.GetHostPlayer().CanUseEquipment(piece));

        // put on from its hover: asked to take the gems out first; yes opens the gem page on the weapon
        Assert.False(piece.Use(IVTR_TYPE.IVTR_EQUIP_PACK, 2, (int)EQUIPMENT_SLOT.WEAPON));
        ClickOk();
        DlgGemInlay inlay = UIManager.Instance.GetDialog<DlgGemInlay>();
        Assert.True(inlay != null && inlay.IsShow(), Log());
        Assert.Empty(Sent(new UEGSC2SSwapItem().idCmd));
        inlay._unlayBtns[0].SimulateClick();
        Assert.Equal((int)EQUIPMENT_SLOT.WEAPON, Read(WaitSent(new UEGSC2SGemUnlay().idCmd)).unmarshal_int());
    }

    [Fact]
    public void GemHolesAfterANameBlockAreRead()
    {
        EnterWorld("hosta");
        LoadTemplates(Sword(1));
        // the detail's name block comes first, then the inlay block with a ruby and an empty hole
        MemoryStream ms = new MemoryStream();
        BinaryWriter b = new BinaryWriter(ms);
        b.Write((ushort)2); b.Write((ushort)2);
        b.Write((sbyte)2); b.Write((sbyte)0); b.Write((sbyte)4); b.Write((sbyte)0);
        b.Write(System.Text.Encoding.Unicode.GetBytes("Ok"));
        b.Write((sbyte)3); b.Write((sbyte)0); b.Write((sbyte)9); b.Write((sbyte)0);
        b.Write((byte)2); b.Write(kRuby); b.Write(0u);
        OctetsStreamLE os = new OctetsStreamLE();
        foreach (int x in new[] { 1, (int)EQUIPMENT_SLOT.WEAPON, (int)kSword, 0, 1, 0, (int)ms.Length }) os.marshal(x);
        foreach (byte x in ms.ToArray()) os.marshal(x);
        Assert.Equal(0, Feed(new UEGSS2CSelfInventoryDetailData { location = (int)IVTR_TYPE.IVTR_EQUIPMENT, inv_size = (int)EQUIPMENT_SLOT.SIZE, content = os.getBytes() }));
        UEIvtrEquip sword = (UEIvtrEquip)UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIPMENT, 0);
        Assert.Equal(new uint[] { kRuby, 0 }, sword.DynaData.inlay_id);
    }

    // A piece's detail holding only its advance block: advance stage, no bless, no properties.
    static byte[] AdvanceDetail(int stage)
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter b = new BinaryWriter(ms);
        b.Write((ushort)1); b.Write((ushort)1);
        b.Write((sbyte)9); b.Write((sbyte)0); b.Write((sbyte)16); b.Write((sbyte)0);
        b.Write(0); b.Write(stage); b.Write(0); b.Write(0);
        return ms.ToArray();
    }

    [Fact]
    public void ACopyOfASwordTakesNewAdvanceDataWithoutTheSword()
    {
        EnterWorld("hosta");
        EQUIPMENT_ESSENCE sword = Sword();
        sword.max_advance_level = 10;
        LoadTemplates(sword, new EQUIP_ADVANCE_CONFIG { id = 15181 });
        byte[] detail = AdvanceDetail(2);
        OctetsStreamLE os = new OctetsStreamLE();
        foreach (int x in new[] { 1, 2, (int)kSword, 0, 1, 0, detail.Length }) os.marshal(x);
        foreach (byte x in detail) os.marshal(x);
        Assert.Equal(0, Feed(new UEGSS2CSelfInventoryDetailData { location = (int)IVTR_TYPE.IVTR_EQUIP_PACK, inv_size = 32, content = os.getBytes() }));
        UEIvtrEquip item = (UEIvtrEquip)UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIP_PACK, 2);
        UEIvtrEquip copy = (UEIvtrEquip)item.Clone();
        copy.SetItemInfo(AdvanceDetail(5));
        Assert.Equal(5, copy.DynaData.equip_advance.GetCurrentEquipAdvanceLevel());
        Assert.Equal(2, item.DynaData.equip_advance.GetCurrentEquipAdvanceLevel());
    }

    [Fact]
    public void UpgradePageAsksTheMoneyOfTheSelectedPiecesLevel()
    {
        // level n's upgrade costs 1000 + n - 1; an upgraded sword (level 12) in the pack's slot 2
        // and one not yet upgraded (its level requirement 10) in slot 3
        EnterWorld("hosta");
        EQUIPMENT_ESSENCE sword = Sword();
        sword.can_upgrade = true;
        sword.upgrade_config_id = 95;
        sword.upgrade_max = 20;
        UPGRADE_EQUIP_CONFIG conf = new UPGRADE_EQUIP_CONFIG { id = 95 };
        for (int i = 0; i < conf.all_upgrade_momey.Length; i++) conf.all_upgrade_momey[i] = (uint)(1000 + i);
        LoadTemplates(sword, conf);
        MemoryStream ms = new MemoryStream();
        BinaryWriter b = new BinaryWriter(ms);
        b.Write((ushort)1); b.Write((ushort)1);
        b.Write((sbyte)7); b.Write((sbyte)0); b.Write((sbyte)71); b.Write((sbyte)0);
        b.Write(12); b.Write((byte)0); b.Write(new byte[6 * 6 + 2 + 7 * 4]);
        OctetsStreamLE os = new OctetsStreamLE();
        foreach (int x in new[] { 2, 2, (int)kSword, 0, 1, 0, (int)ms.Length }) os.marshal(x);
        foreach (byte x in ms.ToArray()) os.marshal(x);
        foreach (int x in new[] { 3, (int)kSword, 0, 1, 0, 0 }) os.marshal(x);
        Assert.Equal(0, Feed(new UEGSS2CSelfInventoryDetailData { location = (int)IVTR_TYPE.IVTR_EQUIP_PACK, inv_size = 32, content = os.getBytes() }));

        DlgEquipUpgrade upgrade = UIManager.Instance.OpenDialog<DlgEquipUpgrade>();
        upgrade.PackBtn.SimulateClick();
        upgrade.PackView.SelectCell(0);
        Assert.Equal("1011", upgrade.MoneyLabel.text);
        upgrade.PackBtn.SimulateClick();
        upgrade.PackView.SelectCell(1);
        Assert.Equal("1009", upgrade.MoneyLabel.text);
    }

    [Fact]
    public void ComposeTakesItsMaterialsOrWithTheCheckboxTheirSubstitutesAndItsMoney()
    {
        EnterWorld("hosta");
        EQUIPMENT_ESSENCE sword = Sword();
        sword.compose_conf_id = 90;
        sword.money_compose = 50;
        EQUIPMENT_COMPOSE_CONFIG conf = new EQUIPMENT_COMPOSE_CONFIG { id = 90, materials = new[] { new EQUIPMENT_COMPOSE_CONFIG.Material { id = kHerb, num = 3, sub_id = kRuby, sub_num = 1 } } };
        LoadTemplates(sword, conf);
        FeedPack(IVTR_TYPE.IVTR_NORMAL_PACK, 32, new[] { 0, (int)kHerb, 0, 2, 0 }, new[] { 1, (int)kRuby, 0, 1, 0 });
        UEGlobal.GetHostTreasure().Money = 49;

        List<UEEqiupForgeMan.COMPOSE_MATERIAL> list = new List<UEEqiupForgeMan.COMPOSE_MATERIAL>();
        bool has = true, enough = true, money = true;
        UEEqiupForgeMan.GetInstance().CheckComposeCondition(sword, false, true, ref list, ref has, ref enough, ref money);
        Assert.Equal(new[] { false, false, false }, new[] { has, enough, money });
        Assert.Equal(new[] { (int)kHerb, 2, 3 }, new[] { (int)list[0].requireItem.Tid, list[0].bagCount, list[0].needCount });

        // two herbs of three: the ruby stands in once the checkbox allows it
        list.Clear();
        UEGlobal.GetHostTreasure().Money = 50;
        UEEqiupForgeMan.GetInstance().CheckComposeCondition(sword, true, true, ref list, ref has, ref enough, ref money);
        Assert.Equal(new[] { false, true, true }, new[] { has, enough, money });
        Assert.Equal(kRuby, Assert.Single(list).requireItem.Tid);

        // the forge page: the Compose table's kind lists the sword for the host's profession; with
        // the checkbox the compose is asked for with the substitute
        UEGlobal.GetUIDataMan().GetExcel(UIDataType.Compose).LoadData(new List<string> { "1\t7\t1\t2001\t0\t0\t0\t0\t0" });
        typeof(UEEqiupForgeMan).GetField("msInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UIManager.Instance.OpenDialog<DlgEquipMain>().OpenChild(DlgEquipMain.ChildPanelEnum.forge);
        DlgEquipCompose compose = Shown<DlgEquipCompose>();
        Assert.True(compose != null, Log());
        Assert.Equal("7", compose._typeView.GetCell(0).GetCellComponent<UILabel>(0).text);
        compose._equipView.SelectCell(0);
        Assert.Equal("Sword", compose._equipName.text);
        compose.MaterialCheckbox.SetChecked(true, true);
        compose._composeBtn.SimulateClick();
        OctetsStreamLE req = Read(WaitSent(new UEGSC2SComposeEquip().idCmd));
        Assert.Equal(new[] { (int)kSword, 1, (int)kRuby }, new[] { req.unmarshal_int(), req.unmarshal_int(), (int)req.unmarshal_uint() });
    }

    // ---- gems ----

    // the shipped gem compose config makes a kRuby2 of kRuby (shipped gems of type 0, levels 1 and
    // 2; two rubies make one); kGem5, a gem of level 5, ships not
    const uint kRuby = 15001, kRuby2 = 15002, kGem5 = 15099;

    static GEM_ESSENCE Gem(uint id, int type, int level)
    {
        return new GEM_ESSENCE { id = id, name = "Gem" + id, item_prop = new ITEM_PROP { pile_num_max = 99 }, gem_type = type, gem_lvl = level, equip_mask = 1, inlay_lvl_lmt = level };
    }

    // The gem page opened as the equipment dialog opens it, a ruby chosen in bag slot 4.
    DlgGemInlay OpenGemInlay(params uint[] holes)
    {
        EnterWorld("hosta");
        LoadTemplates(Sword(1), Gem(kGem5, 0, 5));
        FeedEquipment(holes);
        FeedPack(IVTR_TYPE.IVTR_NORMAL_PACK, 32, new[] { 4, (int)kRuby, 0, 2, 0 }, new[] { 5, (int)kGem5, 0, 1, 0 });
        DlgEquipMain equipMain = UIManager.Instance.OpenDialog<DlgEquipMain>();
        equipMain.OpenChild(DlgEquipMain.ChildPanelEnum.gem);
        DlgGemInlay inlay = UIManager.Instance.GetDialog<DlgGemInlay>();
        Assert.True(inlay != null && inlay.IsShow(), Log());
        inlay.SelectEquip((int)EQUIPMENT_SLOT.WEAPON);
        // the page lists the bag's gems: the first is the ruby
        Assert.Equal(2, inlay._gemView.GetCellCount());
        inlay._gemView.SelectCell(0);
        return inlay;
    }

    [Fact]
    public void GemIsInlaidIntoTheFirstEmptyHole()
    {
        DlgGemInlay inlay = OpenGemInlay(kRuby2 + 100, 0);
        inlay._inlayBtn.SimulateClick();
        OctetsStreamLE req = Read(WaitSent(new UEGSC2SGemInlay().idCmd));
        Assert.Equal((int)EQUIPMENT_SLOT.WEAPON, req.unmarshal_int());
        Assert.Equal(4, req.unmarshal_int());
        Assert.Equal(1, req.unmarshal_int());
        Assert.Equal(0, Feed(new UEGSS2CGemInlayResult { result = 0, index = 0, gem_Index = 4, slot = 1 }));

        // hole 0's gem taken out; the empty hole 1 asks nothing
        inlay._unlayBtns[1].SimulateClick();
        inlay._unlayBtns[0].SimulateClick();
        OctetsStreamLE unlay = Read(WaitSent(new UEGSC2SGemUnlay().idCmd));
        Assert.Equal(new[] { (int)EQUIPMENT_SLOT.WEAPON, 0 }, new[] { unlay.unmarshal_int(), unlay.unmarshal_int() });
        Assert.Single(Sent(new UEGSC2SGemUnlay().idCmd));
    }

    [Fact]
    public void GemIsComposedOnceTheBagHoldsItsMaterials()
    {
        DlgGemInlay inlay = OpenGemInlay();
        UIManager.Instance.GetDialog<DlgGemMain>().ShowChild(DlgGemMain.GEM_CHILD.GEM_COMPOSE);
        DlgGemCompose compose = UIManager.Instance.GetDialog<DlgGemCompose>();
        Assert.True(compose.IsShow());

        // one ruby of the two one compose needs: refused
        FeedPack(IVTR_TYPE.IVTR_NORMAL_PACK, 32, new[] { 4, (int)kRuby, 0, 1, 0 });
        compose._composeBtn.SimulateClick();
        FeedPack(IVTR_TYPE.IVTR_NORMAL_PACK, 32, new[] { 4, (int)kRuby, 0, 3, 0 });
        compose._composeBtn.SimulateClick();
        Assert.Equal((int)kRuby2, Read(WaitSent(new UEGSC2SGemCompose().idCmd)).unmarshal_int());
        Assert.Single(Sent(new UEGSC2SGemCompose().idCmd));

        // the change page lists the rubies; the second type ticked (the shipped change config 12702),
        // the three are asked to become that type's gem of their level, 15011
        UIManager.Instance.GetDialog<DlgGemMain>().ShowChild(DlgGemMain.GEM_CHILD.GEM_CHANGE);
        DlgGemChange change = Shown<DlgGemChange>();
        Assert.True(change != null, Log());
        Assert.Equal(kRuby, ((DlgGemChangeCell)change.GemHostHave_ScrollView.GetCell(0)).inventoryItem.IvtrItem.Tid);
        change.GemHostHave_ScrollView.SelectCell(0);
        change.GemTransformType_CheckBoxes[1].SimulateClick();
        change.GemTransform_Btn.SimulateClick();
        ClickOk();
        OctetsStreamLE req = Read(WaitSent(new UEGSC2SConvertGem().idCmd));
        Assert.Equal(new[] { 3, 4, (int)kRuby, 15011 }, new[] { req.unmarshal_int(), req.unmarshal_int(), req.unmarshal_int(), req.unmarshal_int() });
    }

    [Fact]
    public void GemIsRefusedWithoutAFreeHoleOrAboveTheHostsLevel()
    {
        DlgGemInlay inlay = OpenGemInlay(kRuby2 + 100);
        UEIvtrEquip sword = (UEIvtrEquip)UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIPMENT, 0);
        Assert.False(DlgGemInlay.CheckInlayCondition(sword, UEGlobal.GetPackItem(IVTR_TYPE.IVTR_NORMAL_PACK, 4), false));
        inlay._inlayBtn.SimulateClick();

        // a free hole, but a gem of level 5 for a level-1 host
        FeedEquipment(0, 0);
        sword = (UEIvtrEquip)UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIPMENT, 0);
        Assert.True(DlgGemInlay.CheckInlayCondition(sword, UEGlobal.GetPackItem(IVTR_TYPE.IVTR_NORMAL_PACK, 4), false));
        Assert.False(DlgGemInlay.CheckInlayCondition(sword, UEGlobal.GetPackItem(IVTR_TYPE.IVTR_NORMAL_PACK, 5), false));
        inlay.SelectGem(5);
        inlay._inlayBtn.SimulateClick();
        RunUntil(() => false, 10);
        Assert.Empty(Sent(new UEGSC2SGemInlay().idCmd));
    }

    [Fact]
    public void GemSlotRefineAsksForThePiecesGemSlotProperty()
    {
        OpenGemInlay();
        UIManager.Instance.GetDialog<DlgGemMain>().ShowChild(DlgGemMain.GEM_CHILD.GEM_SLOT_REFINE);
        DlgGemSlotRefine refine = Shown<DlgGemSlotRefine>();
        // no piece worn: refused
        refine._refineBtn.SimulateClick();

        // the sword worn, its second refine addon the gem-slot property
        LoadTemplates(Sword(1), new REFINE_ADDON_CONFIG { id = 77, prop_type = (uint)PropType.PROPERTY_GEM_MAX_NUM });
        MemoryStream ms = new MemoryStream();
        BinaryWriter b = new BinaryWriter(ms);
        b.Write((ushort)1); b.Write((ushort)1);
        b.Write((sbyte)1); b.Write((sbyte)0); b.Write((sbyte)80); b.Write((sbyte)0);
        b.Write((short)0); b.Write(new byte[28]); b.Write(0u);
        for (int i = 0; i < 6; i++) { b.Write((short)(i == 1 ? 77 : 0)); b.Write(0f); }
        b.Write((short)0); b.Write(0u); b.Write(0);
        OctetsStreamLE os = new OctetsStreamLE();
        foreach (int x in new[] { 1, (int)EQUIPMENT_SLOT.WEAPON, (int)kSword, 0, 1, 0, (int)ms.Length }) os.marshal(x);
        foreach (byte x in ms.ToArray()) os.marshal(x);
        Assert.Equal(0, Feed(new UEGSS2CSelfInventoryDetailData { location = (int)IVTR_TYPE.IVTR_EQUIPMENT, inv_size = (int)EQUIPMENT_SLOT.SIZE, content = os.getBytes() }));

        refine._refineBtn.SimulateClick();
        OctetsStreamLE req = Read(WaitSent(new UEGSC2SRefineEquip().idCmd));
        Assert.Equal((byte)IVTR_TYPE.IVTR_EQUIPMENT, req.unmarshal_byte());
        Assert.Equal((short)EQUIPMENT_SLOT.WEAPON, req.unmarshal_short());
        Assert.Equal(1, req.unmarshal_int());
        Assert.Single(Sent(new UEGSC2SRefineEquip().idCmd));
    }

    // ---- polish and inherit ----

    // The shipped mergeable Iron Sword worn and in the equipment pack's slot 0, each with the
    // shipped max-HP refine (cap 100) at half its cap as its first refine addon.
    static void FeedRefinedSwords()
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter b = new BinaryWriter(ms);
        b.Write((ushort)1); b.Write((ushort)1);
        b.Write((sbyte)1); b.Write((sbyte)0); b.Write((sbyte)80); b.Write((sbyte)0);
        b.Write((short)0); b.Write(new byte[28]); b.Write(0u);
        for (int i = 0; i < 6; i++) { b.Write((short)(i == 0 ? 13006 : 0)); b.Write(i == 0 ? 0.5f : 0f); }
        b.Write((short)0); b.Write(0u); b.Write(0);
        foreach (var (where, size, slot) in new[] { (IVTR_TYPE.IVTR_EQUIPMENT, (int)EQUIPMENT_SLOT.SIZE, (int)EQUIPMENT_SLOT.WEAPON), (IVTR_TYPE.IVTR_EQUIP_PACK, 32, 0) })
        {
            OctetsStreamLE os = new OctetsStreamLE();
            foreach (int x in new[] { 1, slot, 13007, 0, 1, 0, (int)ms.Length }) os.marshal(x);
            foreach (byte x in ms.ToArray()) os.marshal(x);
            Assert.Equal(0, Feed(new UEGSS2CSelfInventoryDetailData { location = (int)where, inv_size = size, content = os.getBytes() }));
        }
    }

    [Fact]
    public void PolishOffersTheRefineAttributeAndInheritListsTheMergeableSword()
    {
        EnterWorld("hosta");
        FeedRefinedSwords();
        UIManager.Instance.OpenDialog<DlgEquipMain>().OpenChild(DlgEquipMain.ChildPanelEnum.forge);
        DlgEquipForge forge = Shown<DlgEquipForge>();

        // the polish tab: the worn sword's attribute is chosen; the first polish asks, then is sent
        forge._tab.SelectCell((int)DlgEquipForge.FORGE_CHILD.BAPTIZE);
        DlgEquipPolish polish = Shown<DlgEquipPolish>();
        polish.tabview.SelectCell(0);
        polish.BaptizeBtn.SimulateClick();
        ClickOk();
        OctetsStreamLE req = Read(WaitSent(new UEGSC2SRefineEquip().idCmd));
        Assert.Equal((byte)IVTR_TYPE.IVTR_EQUIPMENT, req.unmarshal_byte());
        Assert.Equal((short)EQUIPMENT_SLOT.WEAPON, req.unmarshal_short());
        Assert.Equal(0, req.unmarshal_int());

        // the inherit tab: the pack's sword, mergeable and below the worn sword's cap, is offered
        forge._tab.SelectCell((int)DlgEquipForge.FORGE_CHILD.INHERIT);
        DlgEquipInherit inherit = Shown<DlgEquipInherit>();
        inherit.PackBtn.SimulateClick();
        Assert.Equal(1, inherit.PackEquipView.GetCellCount());
    }

    // ---- titles ----

    [Fact]
    public void OwnedTitleBecomesUsableAndTheServersChangeMakesItTheHostsTitle()
    {
        EnterWorld("hosta");
        LoadTemplates(new TITLE_PROP_CONFIG { id = 77, id_title = 77 });
        // the title table row (id, name, title id, image, unlock, time limit, type, colour, power)
        Assert.True(UEGlobal.GetUIDataMan().GetExcel(UIDataType.Title).LoadData(new List<string> { "1\t0\t77\timg\t0\t0\t1\tffffff\t10" }));
        UETitleMan titles = UETitleMan.Get();
        titles.Init();
        Assert.False(titles.getTitleInfo(77).CanUse);

        UEGSS2CTitleList list = new UEGSS2CTitleList { titles = new[] { new UEGSS2CTitleList.TitleInfo { title = 77, timeout = 0 } } };
        Assert.Equal(0, Feed(list));
        Assert.True(titles.getTitleInfo(77).CanUse);

        // The title page lists it; choosing its row shows the detail, whose use button asks for it.
        DlgAdventureName page = UIManager.Instance.OpenDialog<DlgAdventureName>(false);
        Frames(2);
        page._scrollView.SelectCell(0);
        DlgButton use = Array.Find(UEMonoTools.GetComponentsInChildren<DlgButton>(page.gameObject, true, true), b => b.name == "useButton");
        Assert.True(use.active);
        use.SimulateClick();
        OctetsStreamLE select = Read(WaitSent(new UEGSC2STitleSelect().idCmd));
        Assert.Equal(0, select.unmarshal_int());
        Assert.Equal(77, select.unmarshal_int());

        Assert.Equal(0, Feed(new UEGSS2CPlayerChangeTitle { who = UEGlobal.GetHostPlayerID(), title = 77 }));
        Assert.True(titles.getTitleInfo(77).isUsing);
        Assert.Same(titles.getTitleInfo(77), UEGlobal.GetHostPlayer().mTitleInfo);
    }

    [Fact]
    public void ATimedTitleThatRanOutIsUsableAgainWhenGrantedAgain()
    {
        EnterWorld("hosta");
        LoadTemplates(new TITLE_PROP_CONFIG { id = 77, id_title = 77, duration = 600 });
        Assert.True(UEGlobal.GetUIDataMan().GetExcel(UIDataType.Title).LoadData(new List<string> { "1\t0\t77\timg\t0\t0\t1\tffffff\t10" }));
        UETitleMan titles = UETitleMan.Get();
        titles.Init();

        // a 60-second grant runs out
        int now = UEGlobal.GetGame().GetServGMTTime();
        Assert.Equal(0, Feed(new UEGSS2CTitleList { titles = new[] { new UEGSS2CTitleList.TitleInfo { title = 77, timeout = now + 60 } } }));
        Assert.True(titles.getTitleInfo(77).CanUse);
        titles.Tick(61000);
        titles.Tick(16);
        Assert.False(titles.getTitleInfo(77).CanUse);

        // the server grants it again for ten minutes
        Assert.Equal(0, Feed(new UEGSS2CTitleList { titles = new[] { new UEGSS2CTitleList.TitleInfo { title = 77, timeout = now + 600 } } }));
        Assert.True(titles.getTitleInfo(77).CanUse);
    }

    [Fact]
    public void MedalBagListsTheShippedMedalAndItsUpgradeIsAskedFor()
    {
        EnterWorld("hosta");
        // the shipped Bronze Medal in the equipment pack's slot 3, at reinforce level 1
        OctetsStreamLE os = new OctetsStreamLE();
        foreach (int x in new[] { 1, 3, 13005, 0, 1, 0, 28, 1, 0, 0, 0, 0, 0, 0 }) os.marshal(x);
        Assert.Equal(0, Feed(new UEGSS2CSelfInventoryDetailData { location = (int)IVTR_TYPE.IVTR_EQUIP_PACK, inv_size = 32, content = os.getBytes() }));

        // the bag's all-quality filter lists it; chosen, its upgrade (free at level 1) is asked for
        DlgMilitaryMedal page = UIManager.Instance.OpenDialog<DlgMilitaryMedal>();
        page.MedalView.SelectCell(0);
        Assert.Equal("Bronze Medal", page.MedalName.text);
        page.UpgradeBtn.SimulateClick();
        OctetsStreamLE req = Read(WaitSent(new UEGSC2SMilitaryMedalUpgrade().idCmd));
        Assert.Equal(new[] { -1, 3, 13005 }, new[] { req.unmarshal_int(), req.unmarshal_int(), req.unmarshal_int() });
    }

    // ---- properties, observe ----

    [Fact]
    public void OwnPropertiesFromTheServerAreWhatThePropertyPageReads()
    {
        EnterWorld("hosta");
        Assert.Equal(0, Feed(new UEGSS2COwnExtProp { maxHp = 900, attack = 120, def = 45, dmgLow = 10, dmgHigh = 20, propDmg = new int[2], hpGen = new int[2], master = new int[2], resist = new int[2] }));
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        Assert.True(host.ExtProp.IsInited);
        Assert.Equal(900, host.MaxHP);
        Assert.Equal(120, host.ExtProp.attack);
        Assert.Equal(45, host.ExtProp.def);
        // a living host is not offered to revive
        Assert.Null(UIManager.Instance.GetDialog<DlgRevive>());
    }

    [Fact]
    public void FightPowerIsTheSumOfItsPartsAndTheHelperListsTheWeakestFirst()
    {
        EnterWorld("hosta");
        Assert.Equal(0, Feed(new UEGSS2CPlayerFightValue { self_power = 100, equip_power = 50, gem_power = 5, skill_power = 30, skill_power_for_helper = 20, wing_power = 7, mount_power = 9, servant_power = 1 }));
        Assert.Equal(202, UEGlobal.GetHostPlayer().FightPower);
        UEFightPowerMan fp = UEGlobal.GetFightPowerMan();
        Assert.Equal(50, fp.getFightMyPower(UEFightPowerMan.FPType.EQUIP));
        Assert.Equal(UEFightPowerMan.FPType.SERVANT, fp.mFightPowerDifferList[0].Key);
        Assert.Equal(UEFightPowerMan.FPType.EQUIP, fp.mFightPowerDifferList[5].Key);
        // a small rise pops up the power window, which shows the gain once the number is there
        Assert.Equal(0, Feed(new UEGSS2CPlayerFightValue { self_power = 101, equip_power = 50, gem_power = 5, skill_power = 30, skill_power_for_helper = 20, wing_power = 7, mount_power = 9, servant_power = 1 }));
        Frames(15);
        DlgFightPower popup = Shown<DlgFightPower>();
        Assert.Equal("203", popup._lab.text);
        Assert.True(popup._addLabel.gameObject.activeSelf);
        Assert.Equal("1", popup._addLabel.text);
    }

    [Fact]
    public void VitalityFromTheServerShowsOnTheVitalityDialog()
    {
        EnterWorld("hosta");
        DlgStrengthPoint dlg = UIManager.Instance.OpenDialog<DlgStrengthPoint>(false);
        Assert.True(dlg.IsShow());
        Assert.Equal(0, Feed(new UEGSS2CVitalInfo { reason = 0, vital = 80, times_today = 2, delta = 0 }));
        Assert.Equal(80, UEGlobal.GetHostTreasure().CurVital);
        Assert.Equal("2", dlg._timesLabel.text);
    }

    [Fact]
    public void ObservedEquipmentFillsTheObserverButTheWindowWaitsForTheRest()
    {
        EnterWorld("hosta");
        LoadTemplates(Sword(1));
        UEObserveMan observe = UEObserveMan.Get();
        observe.Release();
        // the player the friend menu's view button asked about
        observe.ObservePlayerId = 4242;

        UEGSS2CPlayerEquipDetail reply = new UEGSS2CPlayerEquipDetail { equip_length = 1 };
        reply.equipIteams = new[] { new UEGSS2CPlayerEquipDetail.EquipIteamsInfo { tid = kSword, content = new byte[0] } };
        Assert.Equal(0, Feed(reply));
        Assert.True(observe.isGetIvtr);
        Assert.Equal("Sword", observe._ivtrItems[0].Name);
        Assert.Equal(kSword, observe.Demoinfo.weaponId);
        Assert.False(observe.is_getAllInfo());
        Assert.Null(UIManager.Instance.GetDialog("DlgObserveMain"));
        observe.Release();
    }

    // ---- skins ----

    [Fact]
    public void WithAllTheHostsDataInASkinItsItemsUnlockIsOffered()
    {
        UseAssetsWith("Skin", "3\t0\t5\t1");
        EnterWorld("hosta");
        LoadTemplates(new SKIN_CONFIG { id = 5, prof_mask = -1, unlock_type = 2, unlock_item_id = (int)kHerb, unlock_item_num_forever = 3 });
        FeedPack(IVTR_TYPE.IVTR_NORMAL_PACK, 32, new[] { 0, (int)kHerb, 0, 3, 0 });

        // the host's skins come last of its data (none unlocked yet)
        Assert.Equal(0, Feed(new UEGSS2CPlayerSkinData { count = 0, skinInfo = new UEGSS2CPlayerSkinData.SkinInfoInfo[0] }));
        Assert.True(RunUntil(() => Shown<DlgQuickAction>() != null, 30), Log());
        // (the shipped fashion asks no items, so the skin's own offer is looked for)
        Assert.Contains(5u, UEGlobal.GetUserSkin().GetCanUnlockSkins());
    }

    [Fact]
    public void SkinIsUnlockedWithItsItemsThenWorn()
    {
        EnterWorld("hosta");
        LoadTemplates(new SKIN_CONFIG { id = 5, unlock_type = 2, unlock_item_id = (int)kHerb, unlock_item_num_forever = 3 });
        FeedPack(IVTR_TYPE.IVTR_NORMAL_PACK, 32, new[] { 0, (int)kHerb, 0, 2, 0 });

        // the main menu's skin button opens the appearance dialog on its skins page
        DlgMainMenu menu = UIManager.Instance.GetDialog<DlgMainMenu>() ?? UIManager.Instance.OpenDialog<DlgMainMenu>(false);
        menu.ButtonSkin.SimulateClick();
        DlgSkin skin = UIManager.Instance.GetDialog<DlgSkin>();
        Assert.True(skin != null && skin.IsShow(), Log());
        skin.SelectSkin(5);
        Assert.True(skin._unlockBtn.IsShow());
        Assert.False(skin._wearBtn.IsShow());

        // two of the three herbs it asks: nothing is sent
        skin._unlockBtn.SimulateClick();
        RunUntil(() => false, 5);
        Assert.Empty(Sent(new UEGSC2SPlayerUnlockSkin().idCmd));

        FeedPack(IVTR_TYPE.IVTR_NORMAL_PACK, 32, new[] { 0, (int)kHerb, 0, 3, 0 });
        skin._unlockBtn.SimulateClick();
        Assert.Equal(5u, Read(WaitSent(new UEGSC2SPlayerUnlockSkin().idCmd)).unmarshal_uint());

        // the server unlocks it for good: the page offers to wear it
        Assert.Equal(0, Feed(new UEGSS2CPlayerUnlockSkin { skin_id = 5, end_time = -1 }));
        Assert.True(UEGlobal.GetUserSkin().IsSkinUnlockFover(5));
        Assert.True(skin._wearBtn.IsShow());
        Assert.False(skin._unlockBtn.IsShow());
        skin._wearBtn.SimulateClick();
        Assert.Equal(5u, Read(WaitSent(new UEGSC2SPlayerSwitchSkin().idCmd)).unmarshal_uint());

        // the server dresses the host: nothing left to wear
        Assert.Equal(0, Feed(new UEGSS2CPlayerSwitchSkinRe { player_id = UEGlobal.GetHostPlayerID(), skin_id = 5 }));
        Assert.Equal(5u, UEGlobal.GetHostPlayer().SkinID);
        Assert.False(skin._wearBtn.IsShow());
    }
}
