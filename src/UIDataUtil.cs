/*
 * Gives each UI data table a named accessor over UIDataMan. Most accessors pass a UIDataType and a
 * row class to GetDataList and hand back the list it returns, with no null checks or copying of
 * their own. GetDlgsSavedOnBtnClose filters SpecialDialog rows down to dialog names, and
 * GetLstLoadingTip regroups LoadingTip rows by picture. GetLstDungeons asks GetDataLists for one
 * list per sheet, and GetGeneralLimit looks up a single row by id through GetData.
 */
using System.Collections.Generic;

/// <summary>
/// Shortcuts to the UI data tables that UIDataMan loads.
/// </summary>
public static class UIDataUtil
{
    /// <summary>
    /// Names of the dialogs that stay open when the player closes all (SpecialDialog rows with
    /// saveOnBtnClose set).
    /// </summary>
    public static List<string> GetDlgsSavedOnBtnClose()
    {
        // A new list is built on each call, so a caller may change it freely; it is empty, not
        // null, when the manager or the table is missing.
        List<string> names = new List<string>();
        UIDataMan dataMan = UEGlobal.GetUIDataMan();
        // Unlike the other accessors, this one checks the data manager for null before asking for
        // the table, so it can run before UIDataMan exists.
        List<UIDataSpecialDialog> rows = dataMan != null ? dataMan.GetDataList<UIDataSpecialDialog>(UIDataType.SpecialDialog) : null;
        if (rows != null)
        {
            for (int i = 0; i < rows.Count; i++)
            {
                // A row counts only when saveOnBtnClose is above zero and its name is non-empty,
                // so a zero or negative flag or a nameless row is skipped. Names come out in table
                // row order, and a name listed twice is added twice.
                if (rows[i] != null && rows[i].saveOnBtnClose > 0 && !string.IsNullOrEmpty(rows[i].name))
                {
                    names.Add(rows[i].name);
                }
            }
        }
        return names;
    }

    public static UIDataGeneralLimit GetGeneralLimit(int id)
    {
        // Returns null both when GetData finds nothing and when the row it finds is not a
        // UIDataGeneralLimit, since the as cast yields null in either case. The data manager
        // itself is not null-checked.
        return UEGlobal.GetUIDataMan().GetData(UIDataType.GeneralLimit, id) as UIDataGeneralLimit;
    }

    /// <summary>
    /// Dungeon rows, one list per sheet (tab).
    /// </summary>
    public static List<List<UIDataDungeon>> GetLstDungeons()
    {
        // The outer list holds one inner list per sheet, so a caller indexes first by sheet and
        // then by row.
        return UEGlobal.GetUIDataMan().GetDataLists<UIDataDungeon>(UIDataType.Dungeon);
    }

    /// <summary>
    /// Loading tips grouped by the loading picture they go with.
    /// </summary>
    public static Dictionary<int, List<string>> GetLstLoadingTip()
    {
        // The dictionary is new on each call and is keyed by each row's img value. It stays empty
        // when the table is missing, though the data manager itself must exist because it is not
        // null-checked.
        Dictionary<int, List<string>> tips = new Dictionary<int, List<string>>();
        List<UIDataLoadingTip> rows = UEGlobal.GetUIDataMan().GetDataList<UIDataLoadingTip>(UIDataType.LoadingTip);
        if (rows != null)
        {
            for (int i = 0; i < rows.Count; i++)
            {
                // Null rows and rows with an empty Tip are left out, so a picture whose rows all
                // lack tips gets no key at all.
                if (rows[i] == null || string.IsNullOrEmpty(rows[i].Tip))
                {
                    continue;
                }
                List<string> list;
                // Tips keep table order within each picture: the first tip for a picture creates
                // its list and later ones append. For example, rows (3,"a"), (5,"b"), (3,"c") give
                // 3 → [a, c] and 5 → [b].
                if (!tips.TryGetValue(rows[i].img, out list))
                {
                    list = new List<string>();
                    tips.Add(rows[i].img, list);
                }
                list.Add(rows[i].Tip);
            }
        }
        return tips;
    }

    public static List<UIDataActivityAwardTempl> GetLstActivityAwardTempl()
    {
        // This accessor and each one below call GetDataList on UEGlobal.GetUIDataMan() directly,
        // so they need the data manager to exist. They pass the result through as returned, so a
        // missing table reaches the caller as whatever GetDataList gives for it.
        return UEGlobal.GetUIDataMan().GetDataList<UIDataActivityAwardTempl>(UIDataType.ActivityAwardTempl);
    }

    public static List<UIDataAdventure> GetLstAdventure()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataAdventure>(UIDataType.Adventure);
    }

    public static List<UIDataArena3v3Title> GetLstArena3v3Title()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataArena3v3Title>(UIDataType.Arena3v3Title);
    }

    /// <summary>
    /// The rows returned are UIDataAutoReBornForbid rows from the AutoReBornForbid table, which the
    /// shorter method name does not spell out.
    /// </summary>
    public static List<UIDataAutoReBornForbid> GetLstAutoReborn()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataAutoReBornForbid>(UIDataType.AutoReBornForbid);
    }

    public static List<UIDataBatchAward> GetLstBatchAward()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataBatchAward>(UIDataType.BatchAward);
    }

    public static List<UIDataBountyTask> GetLstBountyTask()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataBountyTask>(UIDataType.BountyTask);
    }

    public static List<UIDataBountyTaskFake> GetLstBountyTaskFake()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataBountyTaskFake>(UIDataType.BountyTaskFake);
    }

    /// <summary>
    /// Despite the Templ in its name, this reads the BuyBack table into UIDataBuyBack rows.
    /// </summary>
    public static List<UIDataBuyBack> GetLstBuyBackTempl()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataBuyBack>(UIDataType.BuyBack);
    }

    public static List<UIDataCampBattleMapPoint> GetLstCampBattleMapPoint()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataCampBattleMapPoint>(UIDataType.CampBattleMapPoint);
    }

    public static List<UIDataChatSkin> GetLstChatSkin()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataChatSkin>(UIDataType.ChatSkin);
    }

    public static List<UIDataCommonCultivatePackage> GetLstCommonCultivatePackage()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataCommonCultivatePackage>(UIDataType.CommonCultivatePackage);
    }

    public static List<UIDataCommonCultivateStorage> GetLstCommonCultivateStorage()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataCommonCultivateStorage>(UIDataType.CommonCultivateStorage);
    }

    public static List<UIDataDailyTask> GetLstDailyTask()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataDailyTask>(UIDataType.DailyTask);
    }

    public static List<UIDataDailyTaskConf> GetLstDailyTaskConf()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataDailyTaskConf>(UIDataType.DailyTaskConf);
    }

    public static List<UIDataFightPointConf> GetLstFightPointConf()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataFightPointConf>(UIDataType.FightPointConf);
    }

    public static List<UIDataFightPowerCompare> GetLstFightPowerCompare()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataFightPowerCompare>(UIDataType.FightPowerCompare);
    }

    public static List<UIDataGradeUp> GetLstGradeUp()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataGradeUp>(UIDataType.GradeUp);
    }

    public static List<UIDataHorcrux> GetLstHorcrux()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataHorcrux>(UIDataType.Horcrux);
    }

    public static List<UIDataHundredTowerMap> GetLstHundredTowerMap()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataHundredTowerMap>(UIDataType.HundredTowerMap);
    }

    public static List<UIDataIvtrItem> GetLstIvtrItem()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataIvtrItem>(UIDataType.IvtrItem);
    }

    public static List<UIDataLoading> GetLstLoading()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataLoading>(UIDataType.Loading);
    }

    /// <summary>
    /// LoadingWeight is read as a table of its own; this accessor does not join it with the Loading
    /// rows.
    /// </summary>
    public static List<UIDataLoadingWeight> GetLstLoadingWeight()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataLoadingWeight>(UIDataType.LoadingWeight);
    }

    public static List<UIDataMilitaryMedalQualityFilter> GetLstMilitaryMedalQualityFilter()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataMilitaryMedalQualityFilter>(UIDataType.MilitaryMedalQualityFilter);
    }

    public static List<UIDataMilitaryTitle> GetLstMilitaryTitle()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataMilitaryTitle>(UIDataType.MilitaryTitle);
    }

    public static List<UIDataMount> GetLstMount()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataMount>(UIDataType.Mount);
    }

    public static List<UIDataPreviewPush> GetLstPreviewPush()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataPreviewPush>(UIDataType.PreviewPush);
    }

    public static List<UIDataPropValueToFightPower> GetLstPropValueToFightPower()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataPropValueToFightPower>(UIDataType.PropValueToFightPower);
    }

    public static List<UIDataRedPointLevel> GetLstRedPointLevel()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataRedPointLevel>(UIDataType.RedPointLevel);
    }

    public static List<UIDataReturnHonor> GetLstReturnHonor()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataReturnHonor>(UIDataType.ReturnHonor);
    }

    public static List<UIDataServantItem> GetLstServantItem()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataServantItem>(UIDataType.ServantItem);
    }

    public static List<UIDataServantShape> GetLstServantShape()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataServantShape>(UIDataType.ServantShape);
    }

    public static List<UIDataServantSkill> GetLstServantSkill()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataServantSkill>(UIDataType.ServantSkill);
    }

    public static List<UIDataSkin> GetLstSkin()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataSkin>(UIDataType.Skin);
    }

    public static List<UIDataSwitchProf> GetLstSwitchProf()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataSwitchProf>(UIDataType.SwitchProf);
    }

    public static List<UIDataTitle> GetLstTitle()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataTitle>(UIDataType.Title);
    }

    public static List<UIDataUnLock> GetLstUnLock()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataUnLock>(UIDataType.UnLock);
    }

    public static List<UIDataVip> GetLstVip()
    {
        // The table key is spelled UIDataType.VIP, while the method and row class use Vip.
        return UEGlobal.GetUIDataMan().GetDataList<UIDataVip>(UIDataType.VIP);
    }

    public static List<UIDataWelfare> GetLstWelfare()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataWelfare>(UIDataType.Welfare);
    }

    public static List<UIDataWelfareTask> GetLstWelfareTask()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataWelfareTask>(UIDataType.WelfareTask);
    }

    public static List<UIDataWelfareTaskActivity> GetLstWelfareTaskActivity()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataWelfareTaskActivity>(UIDataType.WelfareTaskActivity);
    }

    /// <summary>
    /// The method name carries Welfare, but it reads the WonderfulActivity table into
    /// UIDataWonderfulActivity rows.
    /// </summary>
    public static List<UIDataWonderfulActivity> GetLstWelfareWonderfulActivity()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataWonderfulActivity>(UIDataType.WonderfulActivity);
    }

    public static List<UIDataWing> GetLstWing()
    {
        return UEGlobal.GetUIDataMan().GetDataList<UIDataWing>(UIDataType.Wing);
    }
}
