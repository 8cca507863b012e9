using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using BelraVex;
using GameServer;
using GNET;
using GNET.Common;
using Xunit;

// The game as the tests start it: a data folder of its own with the shipped settings, the start
// (UEMainFrame on "MainFramework") run up to the login screen, and the world entered either
// through the game-server stand-in (EnterWorld) or straight as SelectRole_Re enters it (StartGame).
// Dispose puts the process's global state back, and fails the test if the game logged an exception.
public class TestGame : IDisposable
{
    public const float kFrame = 1f / 30f;

    public static readonly string Root = FindRoot();
    protected readonly string mData;
    readonly RES_LOAD_TYPE mLoadType;
    protected GameObject mMain;
    protected LinkServer mServer;
    protected int mPort;
    // What the server stand-in logged and the errors the game logged, in order.
    protected readonly ConcurrentQueue<string> mLog = new ConcurrentQueue<string>();

    public TestGame()
    {
        mData = Path.Combine(Path.GetTempPath(), GetType().Name, Guid.NewGuid().ToString("N"));
        EngineLoop.Initialize(Path.Combine(Root, "Assets"), mData);
        // The shipped settings file, as the player puts it into a fresh data folder; the settings
        // path is fixed once a process, and earlier tests used other data folders.
        Directory.CreateDirectory(mData);
        File.Copy(Path.Combine(Application.streamingAssetsPath, "debugconf.txt"), Path.Combine(mData, "debugconf.txt"));
        UEPlatform.Platform.DEBUG_CONFIG_FILE = Path.Combine(mData, "debugconf.txt");
        mLoadType = UEPlatform.Platform.CurResLoadType;
        Application.logMessageReceived += OnLog;
    }

    static string FindRoot()
    {
        string root = AppContext.BaseDirectory;
        while (root != null && !File.Exists(Path.Combine(root, "Game.sln"))) root = Path.GetDirectoryName(root);
        return root;
    }

    void OnLog(string text, string stack, LogType type)
    {
        if (type == LogType.Error || type == LogType.Exception) mLog.Enqueue(type + " " + text + " " + stack);
    }

    public virtual void Dispose()
    {
        // Closing the session closes every GNET link of the process, the server's too.
        UESession sess = UEGlobal.GetSession();
        if (sess != null)
        {
            sess.Close();
            for (int i = 0; i < 200 && sess.NetManager.linkState != GLinkClient.LinkState.CLOSED; i++) Thread.Sleep(10);
        }
        UEC2SCmd.GetCmdCache().RemoveAllCmds();
        // out of the world first, so no dialog closing acts on the host
        if (UEGlobal.GetGameRun() != null) UEGlobal.GetGameRun().EndGame();
        // the main screen first: closing a dialog over it would show it again
        DlgMain main = UIManager.Instance.GetDialog<DlgMain>();
        if (main != null) main.Close();
        UIManager.Instance.CloseAllDialogBut(null);
        if (mMain != null) UnityEngine.Object.Destroy(mMain);
        EngineLoop.RunFrame(kFrame);
        // resources of an Assets copy are not kept for later tests
        Resources.UnloadUnusedAssets();
        EngineLoop.RunFrame(kFrame);
        // The start set up the resource manager; other tests load without it.
        BelraVexRoot.Release();
        UEPlatform.Platform.CurResLoadType = mLoadType;
        if (mServer != null) mServer.Stop();
        try { Directory.Delete(mData, true); } catch (IOException) { }
        Application.logMessageReceived -= OnLog;
        // a frame that logged an exception fails the test
        foreach (string line in mLog) Assert.False(line.StartsWith("Exception "), line);
    }

    // Runs frames, giving the network threads time, until the condition holds: at most the given
    // frames, or by default 600 frames and at least 10 s.
    public static bool RunUntil(Func<bool> done, int frames = 0)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(10);
        for (int i = 0; i < (frames > 0 ? frames : 600) || (frames == 0 && DateTime.UtcNow < end); i++)
        {
            EngineLoop.RunFrame(kFrame);
            if (done()) return true;
            Thread.Sleep(2);
        }
        return false;
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) EngineLoop.RunFrame(kFrame);
    }

    // The dialog if it is open and shown, else null.
    public static T Shown<T>() where T : DlgPanel
    {
        T dlg = UIManager.Instance.GetDialog<T>();
        return dlg != null && dlg.IsShow() ? dlg : null;
    }

    public string Log()
    {
        return string.Join("\n", mLog);
    }

    // The shipped Assets copied into the data folder (once), with rows added to a UI data table,
    // taken as the game's assets.
    public void UseAssetsWith(string table, params string[] rows)
    {
        string from = Path.Combine(Root, "Assets"), assets = Path.Combine(mData, "Assets");
        if (!Directory.Exists(assets))
        {
            foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(dir.Replace(from, assets));
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                File.Copy(file, file.Replace(from, assets));
        }
        File.AppendAllLines(Path.Combine(assets, "Resources", "UIData", table + ".txt"), rows);
        EngineLoop.Initialize(assets, mData);
        // loaded resources are kept by path: the shipped ones go
        Resources.UnloadUnusedAssets();
    }

    // The start up to the login screen (null if it never shows).
    public DlgLogin StartToLogin()
    {
        mMain = new GameObject("MainFramework");
        mMain.AddComponent<UEMainFrame>();
        DlgLogin dlg = null;
        RunUntil(() => (dlg = Shown<DlgLogin>()) != null);
        return dlg;
    }

    // The server stand-in on a free port, logging to mLog; accounts null lets every account in.
    public void StartServer(Dictionary<string, string> accounts = null)
    {
        mServer = new LinkServer(0, accounts);
        mServer.Log = s => mLog.Enqueue(s);
        mPort = mServer.Start();
    }

    // Start, log in to the server stand-in and enter the world with a level 1 role it holds.
    public void EnterWorld(string account)
    {
        StartServer();
        mServer.Roles.Create(account, "Hero", 0, 1, LinkServer.START_WORLD);
        DlgLogin login = StartToLogin();
        Assert.NotNull(login);
        // the server chosen as DlgServerSelect chooses it, at the port of our stand-in
        UEGlobal.GetServerListMan().SetSelectID(0, 0);
        Assert.True(UEGlobal.GetServerListMan().GetSelectServer().SetPorts(mPort.ToString()));
        login._account.value = account;
        login._password.value = "pw";
        login._loginButton.SimulateClick();
        DlgSelectRole select = null;
        Assert.True(RunUntil(() => (select = Shown<DlgSelectRole>()) != null), Log());
        select._enterGame.SimulateClick();
        Assert.True(RunUntil(() => UIManager.Instance.GetDialog<DlgMain>() != null && UEGlobal.GetSession().IsSessionGameState()), Log());
        // the host is who the server's SelfInfo says
        Assert.True(RunUntil(() => UEGlobal.GetHostPlayer().Level == 1, 100), Log());
    }

    // The start up to the login screen, then the world entered as SelectRole_Re enters it, with no link.
    public void StartToWorld()
    {
        Assert.NotNull(StartToLogin());
        UEMainFrame.Get().StartGame(1, Vector3.zero);
        Assert.True(RunUntil(() => UIManager.Instance.GetDialog<DlgMain>() != null));
    }

    // From the login screen, the world (tid 1) entered as SelectRole_Re enters it, with no link;
    // the commands the start queued are dropped.
    public static void StartGame()
    {
        UEGlobal.GetGameRun().StartGame(1, Vector3.zero);
        EngineLoop.RunFrame(kFrame);
        UEC2SCmd.GetCmdCache().RemoveAllCmds();
    }

    // The commands that waited for the session (no link), oldest first.
    public static List<UEGSCmd> Sent()
    {
        FieldInfo f = typeof(UEC2SCmd.CmdCache).GetField("mCmds", BindingFlags.NonPublic | BindingFlags.Instance);
        return (List<UEGSCmd>)f.GetValue(UEC2SCmd.GetCmdCache());
    }

    // The bytes of the game commands with this id that the server stand-in got, from its log.
    public List<byte[]> Sent(int id)
    {
        List<byte[]> got = new List<byte[]>();
        foreach (string line in mLog)
        {
            int at = line.IndexOf(": ");
            if (line.StartsWith("game command " + id + " ") && at > 0)
                got.Add(Array.ConvertAll(line.Substring(at + 2).Split('-'), h => Convert.ToByte(h, 16)));
        }
        return got;
    }

    // A server command as the receive path reads it: the code first, CreateS2CCmd, then UnMarshal
    // from the rewound stream (null for a code no command has).
    public static UEGSCmd Receive(OctetsStreamLE data)
    {
        data.position(0);
        UEGSCmd cmd = UEGSCmd.CreateS2CCmd(data.unmarshal_ushort());
        if (cmd != null)
        {
            data.position(0);
            cmd.UnMarshal(data);
        }
        return cmd;
    }

    // A server command written, read back and handled by the first-commit command handler.
    public static int Feed(UEGSCmd sent)
    {
        return new UEGSCmdHandler().ProcessCmd(Receive(sent.Marshal()));
    }

    // A pack fed as the server sends it: its content is the count, then slot, tid, expire, amount,
    // bind state a item.
    public static void FeedPack(IVTR_TYPE where, int size, params int[][] items)
    {
        OctetsStreamLE os = new OctetsStreamLE();
        os.marshal(items.Length);
        foreach (int[] it in items) foreach (int x in it) os.marshal(x);
        Assert.Equal(0, Feed(new UEGSS2CSelfInventoryData { location = (int)where, inv_size = size, content = os.getBytes() }));
    }

    // A protocol as the server sends it, through the session's protocol handler.
    public static int Reply(Protocol p)
    {
        ProtocolHandler handler = new ProtocolHandler();
        handler.RegisterPrtHandler();
        return handler.Process(p);
    }

    // A game command as the server sends it, through the receive path (LineData -> ProtocolHandler).
    public static int Feed(OctetsStreamLE command)
    {
        LineData data = new LineData();
        data.command_data = command;
        return Reply(data);
    }

    // A template file as DataMan.Load reads it, records written field by field in their declared
    // order (the records of sReadOrder in their load order): bool as int, a fixed array (made by
    // the record) without its length, others with it.
    public static MemoryStream Templates(params DATA_BASE[] records)
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ms, System.Text.Encoding.UTF8, true);
        w.Write(1); w.Write(1);
        w.Write(0); w.Write(0); w.Write(0); w.Write(0);
        w.Write(records.Length + Shipped.Key);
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
        w.Write(Shipped.Value);
        ms.Position = 0;
        return ms;
    }

    // The sections of the shipped template file (their count and bytes), which a test's records
    // come before (the first record of an id wins): the shipped UI data rows name their records.
    static KeyValuePair<int, byte[]> sShipped;

    static KeyValuePair<int, byte[]> Shipped
    {
        get
        {
            if (sShipped.Value == null)
            {
                BinaryReader r = new BinaryReader(File.OpenRead(Path.Combine(Root, "Assets/Resources/Data/elements.bytes")));
                r.ReadInt32(); r.ReadInt32();
                for (int t = 0; t < 4; t++)
                {
                    for (int n = r.ReadInt32(); n > 0; n--) { r.ReadUInt32(); r.ReadString(); }
                }
                int count = r.ReadInt32();
                sShipped = new KeyValuePair<int, byte[]>(count, r.ReadBytes((int)(r.BaseStream.Length - r.BaseStream.Position)));
                r.Dispose();
            }
            return sShipped;
        }
    }

    // Template data in the form DataMan.Load reads it, into the game's data.
    public delegate void Record(BinaryWriter w);

    public static void LoadData(params KeyValuePair<DATA_TYPE, Record[]>[] sections)
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ms, System.Text.Encoding.UTF8, true);
        w.Write(1); w.Write(1);
        w.Write(0); w.Write(0); w.Write(0); w.Write(0);
        w.Write(sections.Length + Shipped.Key);
        foreach (KeyValuePair<DATA_TYPE, Record[]> s in sections)
        {
            MemoryStream part = new MemoryStream();
            BinaryWriter b = new BinaryWriter(part, System.Text.Encoding.UTF8, true);
            foreach (Record r in s.Value) r(b);
            b.Flush();
            w.Write((int)s.Key); w.Write(s.Value.Length); w.Write((int)part.Length); w.Write(part.ToArray());
        }
        w.Write(Shipped.Value);
        ms.Position = 0;
        Assert.True(UEGlobal.GetDataMan().Load(ms));
    }

    public static KeyValuePair<DATA_TYPE, Record[]> Section(DATA_TYPE type, params Record[] records)
    {
        return new KeyValuePair<DATA_TYPE, Record[]>(type, records);
    }

    // Records whose load_data reads another order than their fields' (or derives some fields):
    // written in the order it reads them.
    static readonly Dictionary<Type, Action<BinaryWriter, object>> sReadOrder = new Dictionary<Type, Action<BinaryWriter, object>>
    {
        { typeof(HORCRUX_CONFIG), (b, o) =>
            {
                HORCRUX_CONFIG h = (HORCRUX_CONFIG)o;
                Fields(b, h, "file_icon", "warrior_weapon", "mage_weapon", "demon_weapon", "dancer_weapon", "archer_weapon", "duelist_weapon",
                    "activate_effect_stage", "unlockItems", "activeStage", "unlock_req_horcrux_num", "unlockTasks", "unlock_horcrux", "maxStage");
                for (int i = 0; i < h.horcruxStageIds.Length; i++) { b.Write(h.horcruxStageIds[i]); b.Write(h.stage_addon_package_ids[i]); }
            } },
        { typeof(HORCRUX_STAGE_CONFIG), (b, o) =>
            {
                Fields(b, o, "up_need_glod", "up_need_item_id", "up_need_item_num");
                foreach (HORCRUX_STAGE_CONFIG.HORCRUX_ATTR_ITEM a in ((HORCRUX_STAGE_CONFIG)o).atr_items)
                {
                    Fields(b, a ?? new HORCRUX_STAGE_CONFIG.HORCRUX_ATTR_ITEM(), "is_open", "attr_base", "fight_power_base", "attr_each_up", "power_each_up", "upper_limit", "attr_max");
                }
                Fields(b, o, "can_break", "break_next_req_level", "break_next_req_power", "break_next_need_item_id", "break_next_need_item_num",
                    "break_success_ratio", "break_next_need_money", "break_bless_top", "break_failed_get_bless_downlimit", "break_failed_get_bless_uplimit");
            } },
        { typeof(UPGRADE_EQUIP_CONFIG), (b, o) => Fields(b, o, "all_upgrage_material", "all_upgrade_momey", "all_upgrade_ratio", "reset_property") },
        { typeof(SERVANT_EQUIP_ESSENCE), (b, o) => Fields(b, o, "equip_mask", "servant_addons", "addon_package_ids", "suit_id", "upgrade_config_id", "decompose_config_id", "max_level", "is_piece") },
        { typeof(LATTICE_HORCRUX_CONFIG), (b, o) =>
            {
                LATTICE_HORCRUX_CONFIG l = (LATTICE_HORCRUX_CONFIG)o;
                b.Write(l.horcrux_id);
                foreach (LATTICE_HORCRUX_CONFIG.latticeAttr a in l.attrs)
                {
                    Fields(b, a ?? new LATTICE_HORCRUX_CONFIG.latticeAttr(), "attr_isOpen", "unlock_horcrux_level", "unlock_item_id", "unlock_item_num", "attr_id");
                }
                foreach (LATTICE_HORCRUX_CONFIG.UpgradeInfo u in l.upgradeInfo)
                {
                    Fields(b, u ?? new LATTICE_HORCRUX_CONFIG.UpgradeInfo(), "item_id", "item_num", "success_rate", "add_persent");
                }
                Fields(b, l, "wash_edge_item_id", "wash_edge_cost_num", "lock_edge_item_id", "lock_one_edge_cost_num", "lock_two_edge_cost_num",
                    "max_same_color_link_skill_id", "max_same_color_link_level", "power_up_skill_id", "power_up_level");
            } },
    };

    // The named fields of o in that order, arrays without their length (these records' arrays are fixed).
    static void Fields(BinaryWriter b, object o, params string[] names)
    {
        foreach (string n in names)
        {
            FieldInfo f = o.GetType().GetField(n);
            if (f.FieldType.IsArray) foreach (object x in (Array)f.GetValue(o)) WriteValue(b, x, f.FieldType.GetElementType());
            else WriteValue(b, f.GetValue(o), f.FieldType);
        }
    }

    public static void WriteFields(BinaryWriter b, object o, Type t)
    {
        Action<BinaryWriter, object> inOrder;
        if (sReadOrder.TryGetValue(t, out inOrder))
        {
            inOrder(b, o);
            return;
        }
        object fresh = Activator.CreateInstance(t);
        foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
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
        else if (t == typeof(double)) b.Write((double)v);
        else if (t == typeof(long)) b.Write((long)v);
        else if (t == typeof(short)) b.Write((short)v);
        else if (t == typeof(byte)) b.Write((byte)v);
        else if (t == typeof(string)) b.Write((string)v ?? "");
        else WriteFields(b, v ?? Activator.CreateInstance(t), t);
    }
}
