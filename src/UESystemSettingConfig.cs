/*
 * Parses a SystemSettingList XML root into graphics and performance presets keyed by level, plus
 * one low-end tuning block and two shared lists of asset paths. ParseData clears the level map,
 * reads each Setting child into a DetailSetting and overwrites mLowLevelSetting from any
 * LowLevelSetting child. It then rebuilds the static ConstTextures and EffectList from the first
 * matching list elements found anywhere under the root. Because those two lists are static, every
 * DetailSetting shares them and each parse replaces them wholesale. GetDetailSetting returns null
 * for a level that was not configured.
 */
using System.Collections.Generic;
using System.Xml;

// 一个设置等级的详细配置
public class DetailSetting
{
    // 特效等级
    public int EffectLevel { get; set; }

    // 阴影等级
    public int ShadowLevel { get; set; }

    // 显示玩家数量上限
    public int PlayerMaxShowNum { get; set; }

    // 显示npc数量上限
    public int NPCMaxShowNum { get; set; }
    
    // 显示物件半径
    public float MatterViewRadius { get; set; }

    // 显示草地/装饰物件半径
    public float GrassViewRadius { get; set; }

    // 名称显示半径
    public float NameShowRadius { get; set; }

    // 允许显示的NPC名字最大数量
    public int NpcNameMaxNum { get; set; }

    // 聊天界面显示的消息条数
    public int[] ChatMsgMaxNums { get; set; }

    // 登录和选择角色阶段要加载的UI贴图
    public static List<string> ConstTextures { get; set; }

    // 是否加载登录和选择角色阶段的UI贴图
    public bool IsLoadUITexture { get; set; }

    // 登录和选择角色阶段要加载的UI模型
    public bool[] IsLoadUIModels { get; set; }

    // 是否需要在登录阶段加载角色模型
    public bool IsCacheDemoPlayer { get; set; }

    // 特效列表
    public static List<string> EffectList { get; set; }

    // 是否加载特效
    public bool[] IsLoadEffects { get; set; }
    
    // 背景音乐开关
    public bool IsMusicOn { get; set; }

    // 音效开关
    public bool IsSoundOn { get; set; }

    // 允许显示的住宅物件半径
    public float HomeLandObjViewRadius { get; set; }
}

// 设备性能较低时的优化
public class LowLevelSetting
{
    // 设备性能较低时的最大显示玩家数量
    public int maxShowEffectPlayerNum;

    // 设备性能较低时的最大显示玩家数量
    public int maxShowSubObjPlayerNum;

    // 特效检查频率
    public int playerEffectCheckPeriod;
}


// 系统设置配置
public class UESystemSettingConfig : UEXmlConfigBase
{
    private Dictionary<int, DetailSetting> mDictSettings = new Dictionary<int, DetailSetting>();

    /// <summary>
    /// A single shared instance whose fields are overwritten in place: with several LowLevelSetting
    /// elements the last one wins, and with none it keeps its earlier values.
    /// </summary>
    public LowLevelSetting mLowLevelSetting = new LowLevelSetting();

    public UESystemSettingConfig()
        : base()
    {

    }

	/// <summary>
	/// 获得等级设置
	/// </summary>
	public DetailSetting GetDetailSetting(int level)
    {
        // TryGetValue leaves setting null when the level is absent, so callers get null instead of
        // an exception.
        DetailSetting setting = null;
        mDictSettings.TryGetValue(level, out setting);

        return setting;
    }

	/// <summary>
	/// 解析xml中的数据
	/// </summary>
	/// <param name="document"></param>
	protected override void ParseData(XmlDocument document)
	{
        mDictSettings.Clear();

        var temp_root = document["SystemSettingList"];

        // Children other than Setting and LowLevelSetting, such as the list elements read further
        // down, are passed over in this loop.
        foreach (XmlElement temp_child in temp_root)
        {
            if (temp_child.Name.Equals("Setting"))
            {
                int level = UEXmlTools.GetInt(temp_child, "level");
                var setting = new DetailSetting();

                // 特效等级
                setting.EffectLevel = UEXmlTools.GetInt(temp_child, "effect");
                // 阴影等级
                setting.ShadowLevel = UEXmlTools.GetInt(temp_child, "shadow");
                // 显示玩家数量上限
                setting.PlayerMaxShowNum = UEXmlTools.GetInt(temp_child, "playernum");
                // 显示NPC数量上限
                setting.NPCMaxShowNum = UEXmlTools.GetInt(temp_child, "npcnum");
                // 显示物件半径
                setting.MatterViewRadius = UEXmlTools.GetFloat(temp_child, "matterradius");
                // 显示草地/装饰物件半径
                setting.GrassViewRadius = UEXmlTools.GetFloat(temp_child, "grassradius");
                // 允许显示NPC名字的视野半径
                setting.NameShowRadius = UEXmlTools.GetFloat(temp_child, "nameradius");
                // 允许显示的NPC名字最大数量
                setting.NpcNameMaxNum = UEXmlTools.GetInt(temp_child, "npcnamemax");
                // 允许显示的住宅物件半径
                setting.HomeLandObjViewRadius = UEXmlTools.GetFloat(temp_child, "homeObjradius");

                // 聊天界面显示的消息条数
                string str = UEXmlTools.GetStr(temp_child, "chatMsgMaxNum");
                // Starts as an empty array, so the property is not null even when chatMsgMaxNum is
                // missing or empty.
                setting.ChatMsgMaxNums = new int[0];
                if (!string.IsNullOrEmpty(str))
                {
                    string[] strs = str.Split(',');
                    if (strs != null && strs.Length > 0)
                    {
                        setting.ChatMsgMaxNums = new int[strs.Length];
                        for (int i = 0; i < strs.Length; i++)
                        {
                            int num;
                            // Entries that fail to parse stay 0 but keep their slot: "30,abc,50"
                            // gives [30, 0, 50].
                            if (int.TryParse(strs[i], out num))
                            {
                                setting.ChatMsgMaxNums[i] = num;
                            }
                        }
                    }
                }

                // 登录和选择角色阶段要加载的UI贴图
                setting.IsLoadUITexture = UEXmlTools.GetInt(temp_child, "isLoadUITexture") == 1;

                // 登录阶段是否需要预加载角色模型
                setting.IsCacheDemoPlayer = UEXmlTools.GetInt(temp_child, "isCacheDemoPlayer") == 1;

                // 登录和选择角色阶段要加载的UI模型
                str = UEXmlTools.GetStr(temp_child, "isLoadUIModels");
                // Same pattern as the chat counts: an empty array by default, and each comma field
                // becomes true only when it parses to 1, so "1,0,x" gives [true, false, false].
                setting.IsLoadUIModels = new bool[0];
                if (!string.IsNullOrEmpty(str))
                {
                    string[] strs = str.Split(',');
                    if (strs != null && strs.Length > 0)
                    {
                        setting.IsLoadUIModels = new bool[strs.Length];
                        for (int i = 0; i < strs.Length; i++)
                        {
                            int num;
                            if (int.TryParse(strs[i], out num))
                            {
                                setting.IsLoadUIModels[i] = (num == 1);
                            }
                        }
                    }
                }

                // 选择角色阶段要加载的特效
                str = UEXmlTools.GetStr(temp_child, "isLoadEffects");
                // This list gets no empty default, so IsLoadEffects stays null when isLoadEffects
                // is missing or empty.
                if (!string.IsNullOrEmpty(str))
                {
                    string[] strs = str.Split(',');
                    if (strs != null && strs.Length > 0)
                    {
                        setting.IsLoadEffects = new bool[strs.Length];
                        for (int i = 0; i < strs.Length; i++)
                        {
                            int num;
                            if (int.TryParse(strs[i], out num))
                            {
                                setting.IsLoadEffects[i] = (num == 1);
                            }
                        }
                    }
                }

                // 背景音乐开关
                setting.IsMusicOn = (UEXmlTools.GetInt(temp_child, "isMusicOn") == 1);
                // 音效开关
                setting.IsSoundOn = (UEXmlTools.GetInt(temp_child, "isSoundOn") == 1);

                // A repeated level makes Dictionary.Add throw, which ends the parse.
                mDictSettings.Add(level, setting);
            }
            else if (temp_child.Name.Equals("LowLevelSetting"))
            {
                mLowLevelSetting.maxShowEffectPlayerNum = UEXmlTools.GetInt(temp_child, "maxShowEffectPlayerNum");
                mLowLevelSetting.maxShowSubObjPlayerNum = UEXmlTools.GetInt(temp_child, "maxShowSubObjPlayerNum");
                mLowLevelSetting.playerEffectCheckPeriod = UEXmlTools.GetInt(temp_child, "playerEffectCheckPeriod");
            }
        }

        // 读取UI贴图资源列表
        DetailSetting.ConstTextures = new List<string>();
        // GetElementsByTagName searches every depth below the root, and only the first
        // ConstTextureList is read.
        var consttexturelists = temp_root.GetElementsByTagName("ConstTextureList");
        if (consttexturelists != null && consttexturelists.Count > 0)
        {
            var temp_consttexturelist = consttexturelists[0];
            foreach (XmlElement consttexture in temp_consttexturelist)
            {
                string path = UEXmlTools.GetStr(consttexture, "texturePath");
                if (!string.IsNullOrEmpty(path))
                {
                    // Empty paths are skipped, and backslashes are replaced with '&', so a\b.png
                    // is stored as a&b.png.
                    DetailSetting.ConstTextures.Add(path.Replace('\\', '&'));
                }
            }
        }

        // 读取特效列表
        DetailSetting.EffectList = new List<string>();
        // Handled the same way as the texture list: only the first EffectList is read, empty
        // effectPath values are skipped, and backslashes become '&'.
        var effectlists = temp_root.GetElementsByTagName("EffectList");
        if (effectlists != null && effectlists.Count > 0)
        {
            var temp_effectlist = effectlists[0];
            foreach (XmlElement effect in temp_effectlist)
            {
                string path = UEXmlTools.GetStr(effect, "effectPath");
                if (!string.IsNullOrEmpty(path))
                {
                    DetailSetting.EffectList.Add(path.Replace('\\', '&'));
                }
            }
        }
    }
}
