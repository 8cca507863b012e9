using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

/// <summary>
/// The game object the main frame builds: settings, data tables, string maps, the network session,
/// the server clock and the game run (host, world, cameras). It lives from start to quit; the game
/// run inside it is reset on every logout.
/// </summary>
public class SyraTix
{
    /// <summary>
    /// How the client is linked: to its own server, or through it to the central (cross) server.
    /// ChangeCS_Re sends it as a byte flag.
    /// </summary>
    public enum ONLINE_TYPE
    {
        NORMAL_LOCAL = 0,
        CS_TO_CENTRALCS = 1,
        DIRECT_TO_CENTRAILCS = 2,
    }

    /// <summary>
    /// The login handlers' name for the online types: OFFLINE is the plain local link, where the
    /// challenge is answered with the account (and not a key re-establish).
    /// </summary>
    public static class OnlineMode
    {
        public const ONLINE_TYPE OFFLINE = ONLINE_TYPE.NORMAL_LOCAL;
    }

    /// <summary>
    /// Why the next world load happens.
    /// </summary>
    public enum LOADING_TYPE
    {
        NORMAL = 0,
        CHANGE_LINE,
    }

    /// <summary>
    /// What a reconnect or a change to the central server needs to log in again without the role
    /// list: the role, and the flag, platform and random the server handed out.
    /// </summary>
    public class ReconnectInfo
    {
        public long roleId = 0;
        public byte flag = 0;
        public int platform_type = 0;
        public int dst_cluster_id = 0;
        public GNET.Common.Octets random = new GNET.Common.Octets();
        public UEServerInfo changeServerInfo = null;
    }

    // string tables, Config&Language&...
    public const string GLOBAL_STRING_PATH = "Config&Language&global_string";
    public const string LUA_TABLE_STRING_PATH = "Config&Language&table_string";
    public const string NET_ERROR_STRING_PATH = "Config&Language&net_error";
    public const string GS_ERROR_STRING_PATH = "Config&Language&gs_error";
    public const string BAD_NAMES_PATH = "Config&Language&bad_names";
    public const string BAD_WORDS_PATH = "Config&Language&bad_words";
    // UI tables: UIData&<type>, their texts UIData&Text&...
    public const string UI_DATA_PATH = "UIData";
    public const string UI_DATA_TEXT_PATH = "UIData&Text&";
    public const string UI_DATA_GLOBAL_TEXT = "uidata_text_global";

    public SyraTixRun GameRun { get; private set; }
    public UESession GameSession { get; private set; }
    public UEConfig Config { get; private set; }
    public DataMan DataMan { get; private set; }
    public UIDataMan UIDataMan { get; private set; }
    public SkillsMan SkillDataMan { get; private set; }
    public UETaskMan TaskMan { get; private set; }
    public UEActionNames ActionNames { get; private set; }
    public UEMusicMan MusicMan { get; private set; }
    public UELocalInfo LocalInfo { get; private set; }
    public ReconnectInfo reconnectInfo { get; private set; }

    public StringsMap GlobalStrMap { get; private set; }
    public StringsMap LuaTableMap { get; private set; }
    public StringsMap NetErrorMsgMap { get; private set; }
    public StringsMap GSErrorMsgMap { get; private set; }
    public List<string> LstBadNames { get; private set; }
    public List<string> LstBadWords { get; private set; }

    public ONLINE_TYPE OnlineType { get; set; }
    public ONLINE_TYPE PlayerOnlineType { get; set; }
    public LOADING_TYPE LoadType { get; set; }

    // random names the server proposed for a new role
    public Queue<string> CacheRoleName { get; set; }

    // milliseconds of this frame: game time and real time
    public uint TickTime { get; private set; }
    public uint RealTickTime { get; private set; }

    // the server's time zone, minutes to add to its local time to get UTC
    public int TimeZonebias { get; private set; }
    public bool SyncedServerTime { get; private set; }

    // server GMT seconds at the last sync, and the real time it came in
    private int mServerTimeAtSync = 0;
    private float mRealTimeAtSync = 0f;

    public SyraTix()
    {
        reconnectInfo = new ReconnectInfo();
        OnlineType = ONLINE_TYPE.NORMAL_LOCAL;
        PlayerOnlineType = ONLINE_TYPE.NORMAL_LOCAL;
        LoadType = LOADING_TYPE.NORMAL;
        LstBadNames = new List<string>();
        LstBadWords = new List<string>();
    }

    /// <summary>
    /// Order matters: the config first (others read it), the string maps before any text is shown,
    /// the data tables, then the session and the game run that use them all.
    /// </summary>
    public bool Init()
    {
        Config = new UEConfig();
        if (!Config.Init())
        {
            UELogMan.LogError("SyraTix.Init, config failed", LoggerFile.LF_DEFAULT);
            return false;
        }

        GlobalStrMap = LoadStringMap(GLOBAL_STRING_PATH);
        LuaTableMap = LoadStringMap(LUA_TABLE_STRING_PATH);
        NetErrorMsgMap = LoadStringMap(NET_ERROR_STRING_PATH);
        GSErrorMsgMap = LoadStringMap(GS_ERROR_STRING_PATH);
        LoadWordList(BAD_NAMES_PATH, LstBadNames);
        LoadWordList(BAD_WORDS_PATH, LstBadWords);

        if (!InitData())
        {
            return false;
        }

        LocalInfo = new UELocalInfo();
        MusicMan = new UEMusicMan();
        GameSession = new UESession();

        GameRun = new SyraTixRun();
        if (!GameRun.Init())
        {
            UELogMan.LogError("SyraTix.Init, game run failed", LoggerFile.LF_DEFAULT);
            return false;
        }
        return true;
    }

    /// <summary>
    /// The data tables: game data, UI data, skills and tasks.
    /// </summary>
    private bool InitData()
    {
        DataMan = new DataMan();
        if (!DataMan.LoadData(DataMan.DATA_PATH))
        {
            UELogMan.LogError("SyraTix.Init, template data failed: " + DataMan.DATA_PATH, LoggerFile.LF_DEFAULT);
            return false;
        }

        UIDataMan = new UIDataMan();
        UIDataMan.Init(UI_DATA_PATH, UI_DATA_TEXT_PATH, UI_DATA_GLOBAL_TEXT);

        SkillDataMan = new SkillsMan();
        if (!SkillDataMan.LoadData(SkillsMan.DATA_PATH))
        {
            UELogMan.LogError("SyraTix.Init, skill data failed: " + SkillsMan.DATA_PATH, LoggerFile.LF_DEFAULT);
        }
        TaskMan = new UETaskMan();
        if (!TaskMan.LoadData(UETaskMan.DATA_PATH))
        {
            UELogMan.LogError("SyraTix.Init, task data failed: " + UETaskMan.DATA_PATH, LoggerFile.LF_DEFAULT);
        }
        ActionNames = new UEActionNames();
        return true;
    }

    private static StringsMap LoadStringMap(string path)
    {
        StringsMap map = new StringsMap();
        if (!map.LoadData(path))
        {
            UELogMan.LogError("SyraTix.Init, string map failed: " + path, LoggerFile.LF_DEFAULT);
        }
        return map;
    }

    // one word a line
    public static void LoadWordList(string path, List<string> list)
    {
        list.Clear();
        TextAsset ta = BelraVexRoot.ResMgr.GetAsset(path) as TextAsset;
        if (ta == null)
        {
            UELogMan.LogError("SyraTix.Init, word list failed: " + path, LoggerFile.LF_DEFAULT);
            return;
        }
        string[] lines = ta.text.Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < lines.Length; i++)
        {
            string word = lines[i].Trim();
            if (word.Length > 0)
            {
                list.Add(word);
            }
        }
    }

    public void Release()
    {
        if (GameRun != null)
        {
            GameRun.Release();
            GameRun = null;
        }
        if (GameSession != null)
        {
            GameSession.Close();
            GameSession = null;
        }
    }

    public void Tick(uint deltaTime, uint realDeltaTime)
    {
        TickTime = deltaTime;
        RealTickTime = realDeltaTime;
        if (GameRun != null)
        {
            GameRun.Tick(deltaTime);
        }
        // the settings are saved to the server on their timer
        if (Config != null)
        {
            Config.Tick(deltaTime);
        }
    }

    /// <summary>
    /// The server's clock: GMT seconds and its zone bias in minutes. Later reads add the real time
    /// gone by since.
    /// </summary>
    public void SetServerTime(int serverTime, int timezoneBias)
    {
        mServerTimeAtSync = serverTime;
        mRealTimeAtSync = Time.realtimeSinceStartup;
        TimeZonebias = timezoneBias;
        SyncedServerTime = true;
    }

    /// <summary>
    /// Server GMT time in seconds since 1970; the device clock until the server told its own.
    /// </summary>
    public int GetServGMTTime()
    {
        if (!SyncedServerTime)
        {
            return UETimeUtil.GetTime();
        }
        return mServerTimeAtSync + (int)(Time.realtimeSinceStartup - mRealTimeAtSync);
    }

    public int GetCurServStampTime()
    {
        return GetServGMTTime();
    }

    /// <summary>
    /// Now, in the server's local time.
    /// </summary>
    public DateTime GetServLocalTime()
    {
        return GetServDateTime(GetServGMTTime());
    }

    /// <summary>
    /// A server GMT stamp as a date in the server's local time.
    /// </summary>
    public DateTime GetServDateTime(int stamp)
    {
        return UETimeUtil.MakeTime(stamp).AddMinutes(-TimeZonebias);
    }

    // the server's opening time (a GMT stamp); 0 while the server has not told it
    public int ServOpenStamp { get; set; }

    public int GetServOpenStampTime()
    {
        return ServOpenStamp;
    }

    // the time the server was merged with others (a GMT stamp); 0 while the server has not told it
    public int ServMergeStamp { get; set; }

    public int GetServerMerageStampTime()
    {
        return ServMergeStamp;
    }
}
