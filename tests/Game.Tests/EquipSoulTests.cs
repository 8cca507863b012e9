using System.Collections.Generic;
using System.IO;
using GNET;
using GNET.Common;
using Xunit;

// Equipment souls: the game started, in the world on a server stand-in of our own (as HostItemTests
// does it); the souls' page opened from the equipment dialog, its requests read from the stand-in's
// log and the server's replies fed to the first-commit command handler.
public class EquipSoulTests : TestGame
{
    const uint kHerb = 1001, kSword = 2001, kSoul = 4001, kReinforceConf = 4101, kSpecialConf = 57;

    // In the world with a one-star soul in equip pack slot 6 whose first reinforce costs three
    // herbs, the herbs given in the bag and a sword worn that takes souls of up to five stars.
    void EnterWithSoul(int herbs)
    {
        EnterWorld("soul");
        EQUIPSOUL_REINFORCE_CONFIG conf = new EQUIPSOUL_REINFORCE_CONFIG { id = kReinforceConf };
        for (int i = 0; i < conf.items.Length; i++) conf.items[i] = new EQUIPSOUL_REINFORCE_CONFIG.material { reinforce_item_id = kHerb, reinforce_item_num = 3 };
        Assert.True(UEGlobal.GetDataMan().Load(Templates(
            new COMMON_MATERIAL_ESSENCE { id = kHerb, name = "Herb", item_prop = new ITEM_PROP { pile_num_max = 99 } },
            new EQUIPSOUL_ESSENCE { id = kSoul, name = "Soul", item_prop = new ITEM_PROP { pile_num_max = 1 }, equip_soul_mask = 1, equip_soul_stars = 1, max_upgrade_level = 5, id_enhance_conf = kReinforceConf },
            conf,
            new EQUIPMENT_ESSENCE { id = kSword, name = "Sword", item_prop = new ITEM_PROP { pile_num_max = 1 }, require_gender = 2, character_combo_id = 0xFFFFFFFF, equip_mask = 1, equipsoul_limit_star = 5 },
            new SPECIAL_ID_CONFIG { id = kSpecialConf, equip_soul_open_max_star = 3, max_pack_size = 32 })));
        // the soul's detail: one star, for the weapon slot (mask 1)
        FeedDetail(IVTR_TYPE.IVTR_EQUIP_PACK, 32, 6, kSoul, b =>
        {
            b.Write((sbyte)1); b.Write((sbyte)0); b.Write((sbyte)69); b.Write((sbyte)0);
            b.Write(kSoul); b.Write((byte)0); b.Write(1); b.Write(0u); b.Write(new byte[8]); b.Write(0); b.Write(new byte[32]); b.Write(0); b.Write(0f); b.Write(1);
        });
        FeedPack(IVTR_TYPE.IVTR_NORMAL_PACK, 32, new[] { 0, (int)kHerb, 0, herbs, 0 });
        // the sword's detail: no gem holes
        FeedDetail(IVTR_TYPE.IVTR_EQUIPMENT, (int)EQUIPMENT_SLOT.SIZE, (int)EQUIPMENT_SLOT.WEAPON, kSword, b =>
        {
            b.Write((sbyte)3); b.Write((sbyte)0); b.Write((sbyte)1); b.Write((sbyte)0); b.Write((byte)0);
        });
    }

    // A pack of one item with its detail (one essence block, written by block) as the server sends it.
    static void FeedDetail(IVTR_TYPE where, int size, int slot, uint tid, System.Action<BinaryWriter> block)
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter b = new BinaryWriter(ms);
        b.Write((ushort)1); b.Write((ushort)1);
        block(b);
        OctetsStreamLE os = new OctetsStreamLE();
        foreach (int x in new[] { 1, slot, (int)tid, 0, 1, 0, (int)ms.Length }) os.marshal(x);
        foreach (byte x in ms.ToArray()) os.marshal(x);
        Assert.Equal(0, Feed(new UEGSS2CSelfInventoryDetailData { location = (int)where, inv_size = size, content = os.getBytes() }));
    }

    // The souls' page opened from the equipment dialog on its reinforce tab.
    DlgEquipSoulReinforce OpenReinforce(int herbs)
    {
        EnterWithSoul(herbs);
        DlgEquipMain equipMain = UIManager.Instance.OpenDialog<DlgEquipMain>();
        DlgEquipSoul souls = Assert.IsType<DlgEquipSoul>(equipMain.OpenChild(DlgEquipMain.ChildPanelEnum.equipSoul));
        souls.ShowChild(DlgEquipSoul.CHILD_TYPE.EQUIP_SOUL_REINFORCE);
        DlgEquipSoulReinforce dlg = Shown<DlgEquipSoulReinforce>();
        Assert.True(dlg != null, Log());
        return dlg;
    }

    [Fact]
    public void SoulIsReinforcedInlaidAndDecomposed()
    {
        DlgEquipSoulReinforce dlg = OpenReinforce(3);
        // the page picks the first soul of the list: the one in the equip pack
        dlg.ReinforceBtn.SimulateClick();
        int id = new UEGSC2SEquipSoulReinforce().idCmd;
        Assert.True(RunUntil(() => Sent(id).Count > 0, 100), Log());
        OctetsStreamLE req = new OctetsStreamLE(new Octets(Sent(id)[0]));
        req.unmarshal_ushort();
        Assert.Equal((byte)IVTR_TYPE.IVTR_EQUIP_PACK, req.unmarshal_byte());
        Assert.Equal(6, req.unmarshal_short());
        Assert.Equal(0u, req.unmarshal_uint());
        Assert.Equal(kSoul, req.unmarshal_uint());

        // the server's answer reaches the page and is told to the player (handed over as is: the
        // command has no Marshal to write it with)
        Assert.Equal(0, new UEGSCmdHandler().ProcessCmd(new UEGSS2CEquipSoulReinforce_Re { retcode = 0, packType = IVTR_TYPE.IVTR_EQUIP_PACK, index = 6 }));

        // the inlay page lists the soul for the worn sword; with the sword's slot ticked for
        // inlay, a tap on the soul asks to inlay it
        DlgEquipSoul souls = UIManager.Instance.GetDialog<DlgEquipSoul>();
        souls.ShowChild(DlgEquipSoul.CHILD_TYPE.EQUIP_SOUL_INLAY);
        DlgEquipSoulInlay inlay = Shown<DlgEquipSoulInlay>();
        Assert.True(inlay != null, Log());
        inlay.EquipView.SelectCell((int)EQUIPMENT_SLOT.WEAPON);
        Assert.Equal("1", ((DlgEquipSoulInlayCell)inlay.SoulView.GetCell(0)).SoulItem.StarLabel.text);
        inlay.SlotCheckBox.SimulateClick();
        inlay.SoulView.SelectCell(0);
        req = new OctetsStreamLE(new Octets(WaitSent(new UEGSC2SEquipSoulInlay().idCmd)));
        req.unmarshal_ushort();
        Assert.Equal(IVTR_TYPE.IVTR_EQUIPMENT, (IVTR_TYPE)req.unmarshal_byte());
        Assert.Equal(new[] { (int)EQUIPMENT_SLOT.WEAPON, 6, (int)kSoul }, new[] { req.unmarshal_short(), req.unmarshal_short(), (int)req.unmarshal_uint() });

        // the decompose page: the soul ticked, its break down is asked for
        souls.ShowChild(DlgEquipSoul.CHILD_TYPE.EQUIP_SOUL_DECOMPOSE);
        DlgEquipSoulDecompose dec = Shown<DlgEquipSoulDecompose>();
        Assert.True(dec != null, Log());
        dec.SoulView.SelectCell(0);
        Assert.True(dec.SoulView.GetCell(0).GetCellComponent<DlgCheckBox>(1).IsChecked());
        dec.DecomposeBtn.SimulateClick();
        req = new OctetsStreamLE(new Octets(WaitSent(new UEGSC2SEquipSoulDecompose().idCmd)));
        req.unmarshal_ushort();
        Assert.Equal(new[] { 1, 6, (int)kSoul }, new[] { req.unmarshal_int(), req.unmarshal_short(), (int)req.unmarshal_uint() });
    }

    byte[] WaitSent(int id)
    {
        List<byte[]> got = null;
        Assert.True(RunUntil(() => (got = Sent(id)).Count > 0, 100), Log());
        return got[got.Count - 1];
    }

    [Fact]
    public void SoulIsNotReinforcedWithoutEnoughMaterials()
    {
        DlgEquipSoulReinforce dlg = OpenReinforce(2);
        dlg.ReinforceBtn.SimulateClick();
        RunUntil(() => false, 10);
        Assert.Empty(Sent(new UEGSC2SEquipSoulReinforce().idCmd));
    }

    [Fact]
    public void SoulTappedInTheBagShowsTheSoulHover()
    {
        EnterWithSoul(0);
        // the bag's first tab is the equip pack; its cells carry their item (Assets/Layouts/DlgInventory.json)
        UIManager.Instance.GetDialog<DlgMain>().BagBtn.SimulateClick();
        DlgInventory inv = UIManager.Instance.GetDialog<DlgInventory>();
        inv._tabView.SelectCell(0);
        Assert.Equal(IVTR_TYPE.IVTR_EQUIP_PACK, inv.CurPackType);
        inv._girdView.SelectCell(6);
        DlgEquipSoulHover hover = Shown<DlgEquipSoulHover>();
        Assert.True(hover != null, Log());
        Assert.Same(UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIP_PACK, 6), hover.IvtrSoul);
        Assert.True(hover.GetDialog<DlgEquipSoulHoverMsg>().IsShow());
    }

    // ---- rename (the random name of the rename dialog) ----

    [Fact]
    public void RandomNameIsAskedFromTheServerWhenNoneIsCached()
    {
        EnterWorld("soul");
        UEGlobal.GetGame().CacheRoleName = null;
        DlgChangeName dlg = UIManager.Instance.OpenDialog<DlgChangeName>();
        dlg._randomName.SimulateClick();
        // meanwhile a name made on the client
        Assert.True(UEGlobal.CheckNameBadWords(dlg._newName.value));

        // the server's names fill the cache: the next click shows one of them
        Assert.True(RunUntil(() => UEGlobal.GetGame().CacheRoleName != null && UEGlobal.GetGame().CacheRoleName.Count > 0, 100), Log());
        string next = UEGlobal.GetGame().CacheRoleName.Peek();
        dlg._randomName.SimulateClick();
        Assert.False(string.IsNullOrEmpty(next));
        Assert.Equal(next, dlg._newName.value);
    }
}
