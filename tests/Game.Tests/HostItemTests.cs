using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using BelraVex;
using GameServer;
using GNET;
using GNET.Common;
using Xunit;

// The host's items, equipment, gems, skins, titles and properties: the game started, logged in to
// a server stand-in of our own and in the world; the server's replies are fed to the first-commit
// command handler, and the client's requests are read from the stand-in's log.
public class HostItemTests : IDisposable
{
    const float kFrame = 1f / 30f;

    readonly string mData;
    readonly RES_LOAD_TYPE mLoadType;
    GameObject mMain;
    LinkServer mServer;
    readonly ConcurrentQueue<string> mLog = new ConcurrentQueue<string>();

    public HostItemTests()
    {
        string root = AppContext.BaseDirectory;
        while (root != null && !File.Exists(Path.Combine(root, "Game.sln"))) root = Path.GetDirectoryName(root);
        mData = Path.Combine(Path.GetTempPath(), "HostItemTests", Guid.NewGuid().ToString("N"));
        EngineLoop.Initialize(Path.Combine(root, "Assets"), mData);
        Directory.CreateDirectory(mData);
        File.Copy(Path.Combine(Application.streamingAssetsPath, "debugconf.txt"), Path.Combine(mData, "debugconf.txt"));
        UEPlatform.Platform.DEBUG_CONFIG_FILE = Path.Combine(mData, "debugconf.txt");
        mLoadType = UEPlatform.Platform.CurResLoadType;
    }

    public void Dispose()
    {
        UESession sess = UEGlobal.GetSession();
        if (sess != null) sess.Close();
        if (mMain != null) UnityEngine.Object.Destroy(mMain);
        // the main screen first: closing a dialog over it would show it again
        DlgMain main = UIManager.Instance.GetDialog<DlgMain>();
        if (main != null) main.Close();
        UIManager.Instance.CloseAllDialogBut(null);
        EngineLoop.RunFrame(kFrame);
        BelraVexRoot.Release();
        UEPlatform.Platform.CurResLoadType = mLoadType;
        if (mServer != null) mServer.Stop();
        try { Directory.Delete(mData, true); } catch (IOException) { }
    }

    bool RunUntil(Func<bool> done, int frames = 600)
    {
        for (int i = 0; i < frames; i++)
        {
            EngineLoop.RunFrame(kFrame);
            if (done()) return true;
            System.Threading.Thread.Sleep(2);
        }
        return false;
    }

    string Log()
    {
        return string.Join("\n", mLog);
    }

    // Start, log in and enter the world with a role the server holds.
    void EnterWorld()
    {
        mServer = new LinkServer(0, null);
        mServer.Log = s => mLog.Enqueue(s);
        Application.logMessageReceived += (c, st, t) => { if (t == LogType.Error || t == LogType.Exception) mLog.Enqueue(t + " " + c + " " + st); };
        int port = mServer.Start();
        mServer.Roles.Create("hosta", "Hero", 0, 1, LinkServer.START_WORLD);
        mMain = new GameObject("MainFramework");
        mMain.AddComponent<UEMainFrame>();
        DlgLogin login = null;
        Assert.True(RunUntil(() => (login = UIManager.Instance.GetDialog<DlgLogin>()) != null && login.IsShow()));
        UEGlobal.GetServerListMan().SetSelectID(0, 0);
        Assert.True(UEGlobal.GetServerListMan().GetSelectServer().SetPorts(port.ToString()));
        login._account.value = "hosta";
        login._password.value = "pw";
        login._loginButton.SimulateClick();
        DlgSelectRole select = null;
        Assert.True(RunUntil(() => (select = UIManager.Instance.GetDialog<DlgSelectRole>()) != null && select.IsShow()), Log());
        select._enterGame.SimulateClick();
        Assert.True(RunUntil(() => UIManager.Instance.GetDialog<DlgMain>() != null && UEGlobal.GetSession().IsSessionGameState()), Log());
        // the host is who the server's SelfInfo says
        Assert.True(RunUntil(() => UEGlobal.GetHostPlayer().Level == 1, 100), Log());
    }

    // ---- the server's side ----

    // A template file as DataMan.Load reads it, records written field by field in their declared
    // order: bool as int, a fixed array (made by the record) without its length, others with it.
    static MemoryStream Templates(params DATA_BASE[] records)
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ms, System.Text.Encoding.UTF8, true);
        w.Write(1); w.Write(1);
        w.Write(0); w.Write(0); w.Write(0); w.Write(0);
        w.Write(records.Length);
        foreach (DATA_BASE rec in records)
        {
            MemoryStream part = new MemoryStream();
            BinaryWriter b = new BinaryWriter(part, System.Text.Encoding.UTF8, true);
            b.Write(rec.id);
            if (rec is DATA_ESSENCE e)
            {
                b.Write(e.name ?? "");
                WriteFields(b, e.item_prop ?? new ITEM_PROP(), typeof(ITEM_PROP));
            }
            else if (rec is DATA_CONFIG c)
            {
                b.Write(c.name ?? "");
            }
            List<Type> chain = new List<Type>();
            for (Type t = rec.GetType(); t != typeof(DATA_ESSENCE) && t != typeof(DATA_CONFIG) && t != typeof(DATA_BASE); t = t.BaseType) chain.Insert(0, t);
            foreach (Type t in chain) WriteFields(b, rec, t);
            b.Flush();
            w.Write((int)Enum.Parse(typeof(DATA_TYPE), "DT_" + rec.GetType().Name));
            w.Write(1);
            w.Write((int)part.Length);
            w.Write(part.ToArray());
        }
        ms.Position = 0;
        return ms;
    }

    static void WriteFields(BinaryWriter b, object o, Type t)
    {
        object fresh = Activator.CreateInstance(t);
        foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))
        {
            object v = f.GetValue(o);
            if (f.FieldType.IsArray)
            {
                Array a = (Array)v ?? Array.CreateInstance(f.FieldType.GetElementType(), 0);
                if (f.GetValue(fresh) == null) b.Write(a.Length);
                foreach (object x in a) WriteValue(b, x, f.FieldType.GetElementType());
            }
            else WriteValue(b, v, f.FieldType);
        }
    }

    static void WriteValue(BinaryWriter b, object v, Type t)
    {
        if (t == typeof(bool)) b.Write((bool)v ? 1 : 0);
        else if (t == typeof(int) || t.IsEnum) b.Write(Convert.ToInt32(v));
        else if (t == typeof(uint)) b.Write((uint)v);
        else if (t == typeof(float)) b.Write((float)v);
        else if (t == typeof(long)) b.Write((long)v);
        else if (t == typeof(short)) b.Write((short)v);
        else if (t == typeof(byte)) b.Write((byte)v);
        else if (t == typeof(string)) b.Write((string)v ?? "");
        else WriteFields(b, v ?? Activator.CreateInstance(t), t);
    }

    const uint kHerb = 1001, kSword = 2001;

    // The templates the tests' items come from, loaded by the game's own template loader.
    static void LoadTemplates(params DATA_BASE[] more)
    {
        SPECIAL_ID_CONFIG special = new SPECIAL_ID_CONFIG { id = 57, max_pack_size = 64 };
        COMMON_MATERIAL_ESSENCE herb = new COMMON_MATERIAL_ESSENCE { id = kHerb, name = "Herb", item_prop = new ITEM_PROP { pile_num_max = 99, sell_price = 3 } };
        List<DATA_BASE> all = new List<DATA_BASE> { special, herb };
        all.AddRange(more);
        Assert.True(UEGlobal.GetDataMan().Load(Templates(all.ToArray())));
    }

    static UEGSCmd Receive(UEGSCmd sent)
    {
        OctetsStreamLE data = sent.Marshal();
        data.position(0);
        UEGSCmd cmd = UEGSCmd.CreateS2CCmd(data.unmarshal_ushort());
        data.position(0);
        cmd.UnMarshal(data);
        return cmd;
    }

    // A server command through the first-commit handlers, as the session hands it over.
    static int Feed(UEGSCmd sent)
    {
        return new UEGSCmdHandler().ProcessCmd(Receive(sent));
    }

    // A pack's content as the inventory commands carry it: count, then slot, tid, expire, amount,
    // bind state a item.
    static byte[] Content(params int[][] items)
    {
        OctetsStreamLE os = new OctetsStreamLE();
        os.marshal(items.Length);
        foreach (int[] it in items) foreach (int x in it) os.marshal(x);
        return os.getBytes();
    }

    static void FeedPack(IVTR_TYPE where, int size, params int[][] items)
    {
        Assert.Equal(0, Feed(new UEGSS2CSelfInventoryData { location = (int)where, inv_size = size, content = Content(items) }));
    }

    // The worn equipment comes with each piece's detail (empty here).
    static void FeedEquipment(params int[][] items)
    {
        OctetsStreamLE os = new OctetsStreamLE();
        os.marshal(items.Length);
        foreach (int[] it in items)
        {
            foreach (int x in it) os.marshal(x);
            os.marshal(0);
        }
        Assert.Equal(0, Feed(new UEGSS2CSelfInventoryDetailData { location = (int)IVTR_TYPE.IVTR_EQUIPMENT, inv_size = (int)EQUIPMENT_SLOT.SIZE, content = os.getBytes() }));
    }

    // The game commands the server got, as "id:hex" of their bytes.
    List<byte[]> Sent(int id)
    {
        List<byte[]> got = new List<byte[]>();
        foreach (string line in mLog)
        {
            string head = "game command " + id + " ";
            int at = line.IndexOf(": ");
            if (line.StartsWith(head) && at > 0)
                got.Add(Array.ConvertAll(line.Substring(at + 2).Split('-'), h => Convert.ToByte(h, 16)));
        }
        return got;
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

    // ---- 12: inventory ----

    [Fact]
    public void InventoryFromTheServerShowsInTheBagAndSells()
    {
        EnterWorld();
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

        // a tap on the cell shows the item's hover; selling it asks first, then tells the server
        UIUtility.ShowIvtrItemHover(herb, DlgEquipHover.From.EquipPack, EQUIPMENT_SLOT.INVALID, 3);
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

    // ---- 13: equipment ----

    // The sword in the equipment pack's slot 2, put on as the put-on button of its hover does (the
    // equipment hover's parts come with its layout, which the placeholder does not have).
    bool PutOnSword(int level)
    {
        EnterWorld();
        LoadTemplates(Sword(level));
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
    }

    [Fact]
    public void EquipmentAboveTheHostsLevelIsNotPutOn()
    {
        Assert.False(PutOnSword(50));
        Assert.Equal(UEIvtrEquip.EQUIP_STATE.LEV, UEGlobal.GetHostPlayer().CanUseEquipment((UEIvtrEquip)UEGlobal.GetPackItem(IVTR_TYPE.IVTR_EQUIP_PACK, 2)));
        RunUntil(() => false, 10);
        Assert.Empty(Sent(new UEGSC2SSwapItem().idCmd));
    }
}
