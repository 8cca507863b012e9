/*
 * Loads and serves UI table data. Each UIDataType has one UIExcel slot, filled from a text asset
 * either all at once by Init or on first request through GetExcel. Rows look up text through two
 * static maps, a per-type custom map and a global one, which every instance shares. Init loads
 * both text maps before the tables, because a row's ReadStringByID falls back to the bare ID when
 * no map has the text yet. CreateTypeData is the factory that maps each type to its row class and
 * tags the row with its type.
 */
using UnityEngine;
using System;
using BelraVex;
using System.Collections.Generic;
using System.Xml;

public class UIDataMan
{
    /// <summary>
    /// Joined with the text root and the type's enum name to form each custom text file path. For
    /// the Skill type this gives textRootPath + "uidata_text_Skill", before localization.
    /// </summary>
    const string CUSTOM_TEXT_FILE_PRDFIX = "uidata_text_";
    /// <summary>
    /// Global text map, created on first use by LoadGlobalUIDataText and kept for all later
    /// lookups.
    /// </summary>
    static IDStringMap msGlobalTextMap = null;
    /// <summary>
    /// Per-type text maps. Only types whose text file loaded successfully have an entry.
    /// </summary>
    static Dictionary<UIDataType, IDStringMap> msCustomTextMap = new Dictionary<UIDataType, IDStringMap>();

    public const bool USE_REFLECTION = false;//是否使用反射
    public const bool LOAD_XML = false;

    /// <summary>
    /// Set once LoadAll has gone through every type; later LoadAll calls then do nothing.
    /// </summary>
    bool mIsLoaded;
    string mRootPath;
    bool mIsGlobalDataLoaded;
    /// <summary>
    /// One slot per UIDataType, indexed by the enum value. A null slot means the type has not
    /// loaded yet or its last load failed.
    /// </summary>
    UIExcel[] mArrExcel = new UIExcel[(int)UIDataType.MAX];

    //是否加载全局数据
    public bool IsGlobalDataLoaded
    {
        get { return mIsGlobalDataLoaded; }
    }

    //获取指定类型的实例
    public UIDataBase GetData(UIDataType dataType, int id, int sheetIndex = 0)
    {
        // Returns the row with this id from the given sheet, loading the type first if needed.
        // Returns null when the type cannot be loaded.
        UIExcel excel = GetExcel(dataType);
        if (excel != null)
        {
            return excel.GetData(id, sheetIndex);
        }

        return null;
    }

    /// <summary>
    /// Same lazy load as GetData, returning one sheet's rows as a list of T. Returns null when the
    /// type cannot be loaded.
    /// </summary>
    public List<T> GetDataList<T>(UIDataType dataType, int sheetIndex = 0) where T : UIDataBase
    {
        UIExcel excel = GetExcel(dataType);
        if (excel != null)
        {
            return excel.GetDataList<T>(sheetIndex);
        }

        return null;
    }

    /// <summary>
    /// Returns every sheet of the type as a list of row lists, loading the type first if needed.
    /// Returns null on load failure.
    /// </summary>
    public List<List<T>> GetDataLists<T>(UIDataType dataType) where T : UIDataBase
    {
        UIExcel excel = GetExcel(dataType);
        if (excel != null)
        {
            return excel.GetDataLists<T>();
        }

        return null;
    }

    /// <summary>
    /// Returns one sheet's rows keyed by id, after the same lazy load. Returns null when the type
    /// cannot be loaded.
    /// </summary>
    public Dictionary<int, UIDataBase> GetDataDic(UIDataType dataType, int sheetIndex = 0)
    {
        UIExcel excel = GetExcel(dataType);
        if (excel != null)
        {
            return excel.GetDataDic(sheetIndex);
        }

        return null;
    }


    /// <summary>
    /// Loads the type's table on first access. If loading fails, the slot stays null, null is
    /// returned, and the next call tries again. Types at or beyond the array length are logged and
    /// give null.
    /// </summary>
    public UIExcel GetExcel(UIDataType dataType)
    {
        if (mArrExcel != null && mArrExcel.Length > (int)dataType)
        {
            if (mArrExcel[(int)dataType] == null)
            {
                LoadData(dataType);
            }

            return mArrExcel[(int)dataType];
        }
        else
        {
            UELogMan.LogError("cannot find dataType : " + dataType, LoggerFile.LF_DEFAULT);
        }

        return null;
    }

    /// <summary>
    /// An empty rootPath returns false and loads nothing. Otherwise the steps run in a set order:
    /// custom texts, then global text, then every table, so rows can resolve their text IDs while
    /// they load. The root path is stored first because LoadTxtData builds asset paths from it.
    /// IsGlobalDataLoaded becomes true even if some tables failed.
    /// </summary>
    public bool Init(string rootPath, string textRootPath, string globalTextFileName)
    {
        if (string.IsNullOrEmpty(rootPath))
        {
            return false;
        }

        mRootPath = rootPath;

        LoadCustomUIDataText(textRootPath);
        // The text root and file name are concatenated directly, so textRootPath must carry its
        // own trailing separator; the custom paths rely on this too.
        LoadGlobalUIDataText(textRootPath + globalTextFileName);
        LoadAll(rootPath);

        mIsGlobalDataLoaded = true;

        return true;
    }

    //加载全局文本（公共文本）
    static void LoadGlobalUIDataText(string textPath)
    {
        // The map is created only once and reused by later calls. The file path is localized
        // through UELanguage, and a load exception is logged rather than thrown.
        if (msGlobalTextMap == null)
            msGlobalTextMap = new IDStringMap();
        string path = UELanguage.Get().GetLocalizeFilePath(textPath);
        try
        {
            msGlobalTextMap.LoadTextFile(path);
        }
        catch (Exception ex)
        {
            UELogMan.LogError("LoadUIDataText error, textPath == " + path + "\n" + ex.ToString(), LoggerFile.LF_DEFAULT);
        }
    }

    //加载私有文本（各个玩法特定文本）
    static void LoadCustomUIDataText(string textRootPath)
    {
        // Rebuilds the per-type maps from scratch. Each type from Skill up to MAX gets a localized
        // file path, and its map is kept only when LoadTextFile reports success. Types without a
        // file therefore fall back to the global map in GetTextByID.
        if (msCustomTextMap != null)
        {
            msCustomTextMap.Clear();
            for (UIDataType i = UIDataType.Skill; i < UIDataType.MAX; ++i)
            {
                IDStringMap dataMap = new IDStringMap();
                string path = UELanguage.Get().GetLocalizeFilePath(textRootPath + CUSTOM_TEXT_FILE_PRDFIX + i.ToString());
                if (dataMap.LoadTextFile(path))
                {
                    msCustomTextMap.Add(i, dataMap);
                }
            }
        }
    }

    /// <summary>
    /// A custom map is used only when it exists and is non-empty. Its answer is then returned as
    /// is, and the global map is not consulted for that type. Without either map the result is
    /// empty, which ReadStringByID turns into the bare ID.
    /// </summary>
    public static string GetTextByID(UIDataType dataType, uint stringID)
    {
        IDStringMap dataMap;
        if (msCustomTextMap != null && msCustomTextMap.TryGetValue(dataType, out dataMap) && dataMap != null && dataMap.Count > 0)
        {
            return dataMap.GetStringByID(stringID);
        }

        if (msGlobalTextMap != null)
        {
            return msGlobalTextMap.GetStringByID(stringID);
        }

        return string.Empty;
    }


    /// <summary>
    /// Guarded by mIsLoaded, so tables load only once. Individual failures are not reported here:
    /// they leave null slots for GetExcel to retry, and true is returned anyway.
    /// </summary>
    bool LoadAll(string rootPath)
    {
        if (string.IsNullOrEmpty(rootPath))
        {
            return false;
        }

        if (!mIsLoaded)
        {
            for (UIDataType dataType = UIDataType.Skill; dataType < UIDataType.MAX; ++dataType)
            {
                LoadData(dataType);
            }

            mIsLoaded = true;

            return true;
        }
        else
        {
            // 目前不需要重新load或update
            return true;
        }
    }

    //加载指定数据
    private bool LoadData(UIDataType type)
    {
        // Tables are read from the text format. The result only reports whether this type's slot
        // ended up filled.
        if (!LoadTxtData(type))
        {
            return false;
        }

        return true;
    }

    //解析指定Excel
    private bool LoadXmlData(UIDataType type)
    {
        // Reads the table from SpreadsheetML XML instead of plain text. A slot that is already
        // filled returns true at once.
        if (mArrExcel[(int)type] != null)
        {
            return true;
        }

        // The asset path is the root path, "&" and the type's enum name, the same pattern the text
        // loader uses.
        string path = mRootPath + "&" + type.ToString();
        TextAsset asset = BelraVexRoot.ResMgr.GetAsset(path) as TextAsset;
        if (asset == null)
        {
            return false;
        }

        XmlDocument xmlDocument = new XmlDocument();
        // With no resolver set, XmlDocument does not fetch external DTDs or entities while
        // loading.
        xmlDocument.XmlResolver = null;
        try
        {
            xmlDocument.LoadXml(asset.text);
        }
        catch (Exception ex)
        {
            UELogMan.LogError("Load Xml error : type == " + type + "\n" + ex.ToString(), LoggerFile.LF_DEFAULT);
            return false;
        }

        try
        {
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
            // SpreadsheetML elements live in this namespace, so the XPath query needs a bound
            // prefix to match the Workbook and Worksheet elements.
            xmlNamespaceManager.AddNamespace("ns", "urn:schemas-microsoft-com:office:spreadsheet");

            UIExcel excel = new UIExcel(type);
            XmlNodeList nodeList = xmlDocument.SelectNodes("/ns:Workbook/ns:Worksheet", xmlNamespaceManager);
            if (excel.LoadData(nodeList, xmlNamespaceManager))
            {
                BelraVexRoot.ResMgr.ReleaseAsset(path, true);
                // The slot is filled only after UIExcel accepted every worksheet node, so a failed
                // parse leaves it null.
                mArrExcel[(int)type] = excel;
                return true;
            }
            else
            {
                return false;
            }
        }
        catch (Exception ex)
        {
            UELogMan.LogError("Parse Xml error : type == " + type + "\n" + ex.ToString(), LoggerFile.LF_DEFAULT);
            return false;
        }
    }

    /// <summary>
    /// Scratch buffer shared by every type's load. It is cleared at the start of each load, so
    /// afterwards it still holds the most recently loaded type's lines.
    /// </summary>
    private List<string> lines = new List<string>();
    /// <summary>
    /// Reads the type's text asset line by line as UTF-8, drops empty lines, and hands the rest to
    /// a new UIExcel. The slot is filled only when UIExcel accepts them. A missing asset is not
    /// treated as an error here: the empty line list still goes to UIExcel.
    /// </summary>
    private bool LoadTxtData(UIDataType type)
    {
        if (mArrExcel[(int)type] != null)
        {
            return true;
        }

        lines.Clear();
        try
        {
            string path = mRootPath + "&" + type.ToString();
            string line = null;
            TextAsset asset = BelraVexRoot.ResMgr.GetAsset(path) as TextAsset;
            if (asset != null)
            {
                UETextFile file = new UETextFile(System.Text.Encoding.UTF8);
                if (file.OpenRead(asset.bytes))
                {

                    // line starts as null, so the first pass only reads, and each later pass adds
                    // the previous line if it is non-empty. Example: the lines "a", "" and "b" add
                    // "a" and "b", and the loop ends when ReadLine returns null.
                    do
                    {
                        if (!string.IsNullOrEmpty(line))
                            lines.Add(line);
                        line = file.Reader.ReadLine();
                    } while (line != null);
                }
                file.Close();
                file = null;
            }
            asset = null;
            // The asset is released once its bytes have been read, whether or not the file opened.
            BelraVexRoot.ResMgr.ReleaseAsset(path, true);
        }
        catch (Exception ex)
        {
            UELogMan.LogError("Load UIData error : type == " + type + "\n" + ex.ToString(), LoggerFile.LF_DEFAULT);
            return false;
        }

        try
        {
            UIExcel excel = new UIExcel(type);
            // A parse failure or exception leaves the slot null, so GetExcel can retry later.
            if (excel.LoadData(lines))
            {
                mArrExcel[(int)type] = excel;
                return true;
            }
            else
            {
                return false;
            }
        }
        catch (Exception ex)
        {
            UELogMan.LogError("Parse UIData error : type == " + type + "\n" + ex.ToString(), LoggerFile.LF_DEFAULT);
            return false;
        }
    }

    /// <summary>
    /// Maps each table type to its row class; an unknown type is logged and gives null. A new table
    /// type needs both a row class and a case here, or its rows cannot be created.
    /// </summary>
    static public UIDataBase CreateTypeData(UIDataType dt)
    {
        UIDataBase data = null;

        switch (dt)
        {
            case UIDataType.FightPowerHelper:
                {
                    data = new UIDataFPHelper();
                }
                break;
            case UIDataType.Award3v3Main:
                {
                    data = new UIDataAward3v3Main();
                }
                break;
            case UIDataType.Title:
                {
                    data = new UIDataTitle();
                }
                break;
            case UIDataType.Dungeon:
                {
                    data = new UIDataDungeon();
                }
                break;
            case UIDataType.Skin:
                {
                    data = new UIDataSkin();
                }
                break;
            case UIDataType.Skill:
                {
                    data = new UIDataSkill();
                }
                break;
            case UIDataType.GradeUp:
                {
                    data = new UIDataGradeUp();
                }
                break;
            case UIDataType.DungeonPrize:
                {
                    data = new UIDataDungeonPrize();
                }
                break;
            case UIDataType.Adventure:
                {
                    data = new UIDataAdventure();
                }
                break;
            case UIDataType.Achievement:
                {
                    data = new UIDataAchievement();
                }
                break;
            case UIDataType.DailyTask:
                {
                    data = new UIDataDailyTask();
                }
                break;
            case UIDataType.UnLock:
                {
                    data = new UIDataUnLock();
                }
                break;
            case UIDataType.BountyTask:
                {
                    data = new UIDataBountyTask();
                }
                break;
            case UIDataType.ServantItem:
                {
                    data = new UIDataServantItem();
                }
                break;
            case UIDataType.ServantShape:
                {
                    data = new UIDataServantShape();
                }
                break;
            case UIDataType.Compose:
                {
                    data = new UIDataCompose();
                }
                break;
            case UIDataType.DailyTaskConf:
                {
                    data = new UIDataDailyTaskConf();
                }
                break;
            case UIDataType.IvtrItem:
                {
                    data = new UIDataIvtrItem();
                }
                break;
            case UIDataType.BountyTaskFake:
                {
                    data = new UIDataBountyTaskFake();
                }
                break;
            case UIDataType.Mount:
                {
                    data = new UIDataMount();
                }
                break;
            case UIDataType.ServantSkill:
                {
                    data = new UIDataServantSkill();
                }
                break;
            case UIDataType.ActivityInfo:
                {
                    data = new UIDataActivityInfo();
                }
                break;
            case UIDataType.SwitchProf:
                {
                    data = new UIDataSwitchProf();
                }
                break;
            case UIDataType.BountyTaskTarget:
                {
                    data = new UIDataBountyTaskTarget();
                }
                break;
            case UIDataType.SpecialDialog:
                {
                    data = new UIDataSpecialDialog();
                }
                break;
            case UIDataType.AuctionType:
                {
                    data = new UIDataAuctionType();
                }
                break;
            case UIDataType.LevelInterval:
                {
                    data = new UIDataLevelInterval();
                }
                break;
            case UIDataType.Wing:
                { 
                    data = new UIDataWing();
                }
                break;
            case UIDataType.Welfare:
                { 
                    data = new UIDataWelfare();
                }
                break;
            case UIDataType.ActivityAwardTempl:
                {
                    data = new UIDataActivityAwardTempl();
                }
                break;
            case UIDataType.BatchAward:
                {
                    data = new UIDataBatchAward();
                }
                break;
            case UIDataType.Exchange:
                { 
                    data = new UIDataExchange();
                }
                break;
            case UIDataType.Rank:
                {
                    data = new UIDataRank();
                }
                break;
            case UIDataType.Arena3v3Title:
                { 
                    data = new UIDataArena3v3Title();
                }
                break;
            case UIDataType.RedPointLevel:
                {
                    data = new UIDataRedPointLevel();
                }
                break;
            case UIDataType.LeaguePower:
                {
                    data = new UIDataLeaguePower();
                }
                break;
            case UIDataType.Loading:
                {
                    data = new UIDataLoading();
                }
                break;
            case UIDataType.LoadingWeight:
                { 
                    data = new UIDataLoadingWeight();
                }
                break;
            case UIDataType.LoadingTip:
                { 
                    data = new UIDataLoadingTip();
                }
                break;
            case UIDataType.GeneralLimit:
                { 
                    data = new UIDataGeneralLimit();
                }
                break;
            case UIDataType.VIP:
                { 
                    data = new UIDataVip();
                }
                break;
            case UIDataType.FeederTask:
                {
                    data = new UIDataFeederTask();
                }
                break;
            case UIDataType.ChaosWar:
                {
                    data = new UIDataChaosWar();
                }
                break;
            case UIDataType.EquipRefinePreview:
                {
                    data = new UIDataEquipRefinePreview();
                }
                break;
            case UIDataType.WhatsNew:
                {
                    data = new UIDataWhatsNew();
                }
                break;
            case UIDataType.TalkProc:
                {
                    data = new TALK_PROC();
                }
                break;
            case UIDataType.MarriageInfo:
                {
                    data = new UIDataMarriageInfo();
                }
                break;
            case UIDataType.OneKeyAutoMatch:
                {
                    data = new UIDataAutoMatch();
                }
                break;
            case UIDataType.CampBattleMapPoint:
                {
                    data = new UIDataCampBattleMapPoint();
                }
                break;
            case UIDataType.AutoReBornForbid:
                {
                    data = new UIDataAutoReBornForbid();
                }
                break;
            case UIDataType.HomeLandObj:
                {
                    data = new UIDataHomeLandObj();
                }
                break;
            case UIDataType.HomeFurniture:
                {
                    data = new UIDataHomeFurniture();
                }
                break;
            case UIDataType.BuyBack:
                {
                    data = new UIDataBuyBack();
                }
                break;
            case UIDataType.Horcrux:
                {
                    data = new UIDataHorcrux();
                }
                break;
            case UIDataType.HomeFurnitureSuit:
                {
                    data = new UIDataHomeFurnitureSuit();
                }
                break;
            case UIDataType.HomeFurnitureUpgrade:
                {
                    data = new UIDataHomeFurnitureUpgrade();
                }
                break;
            case UIDataType.FightPointConf:
                {
                    data = new UIDataFightPointConf();
                }
                break;
            case UIDataType.HundredTowerMap:
                {
                    data = new UIDataHundredTowerMap();
                }
                break;
            case UIDataType.WelfareTask:
                { 
                    data = new UIDataWelfareTask();
                }
                break;
            case UIDataType.PreviewPush:
                {
                    data = new UIDataPreviewPush();
                }
                break;
            case UIDataType.WelfareTaskActivity:
                {
                    data = new UIDataWelfareTaskActivity();
                }
                break;
            case UIDataType.WonderfulActivity:
                {
                    data = new UIDataWonderfulActivity();
                }
                break;
            case UIDataType.ChatSkin:
                {
                    data = new UIDataChatSkin();
                }
                break;
            case UIDataType.ReturnHonor:
                {
                    data = new UIDataReturnHonor();
                }
                break;
            case UIDataType.MilitaryTitle:
                {
                    data = new UIDataMilitaryTitle();
                }
                break;
            case UIDataType.MilitaryMedalQualityFilter:
                {
                    data = new UIDataMilitaryMedalQualityFilter();
                }
                break;
            case UIDataType.CommonCultivateStorage:
                {
                    data = new UIDataCommonCultivateStorage();
                }
                break;
            case UIDataType.CommonCultivatePackage:
                {
                    data = new UIDataCommonCultivatePackage();
                }
                break;
            case UIDataType.FightPowerCompare:
                {
                    data = new UIDataFightPowerCompare();
                }
                break;
            case UIDataType.PropValueToFightPower:
                {
                    data = new UIDataPropValueToFightPower();
                }
                break;
            default:
                {
                    UELogMan.LogError("CreateTypeData Error : " + dt, LoggerFile.LF_DEFAULT);
                }
                break;
        }

        if (data != null)
        {
            // ReadStringByID uses dataType to pick the custom text map, so it is set here before
            // the caller fills the row.
            data.dataType = dt;
        }

        return data;
    }
}
