/*
 * Gives game code one static place to reach configuration and essence records held by the data
 * manager. It also keeps a small item cache and has helpers that write strings into little-endian
 * GNET octet streams. Singleton tables are fetched from the config space by a fixed template id on
 * first use and kept in static fields. A null result is not stored, so the next call asks the data
 * manager again. Most per-id lookups are not cached: they reject id 0 and return a record only
 * when both the as-cast and the reported DATA_TYPE match. Some tables are reached indirectly,
 * through ids held in the special-id config or in a wing record.
 */
using UnityEngine;
using System.Collections.Generic;
using GNET;
using System;
using GNET.Common;

/// <summary>
/// 获取配置数据及打包解压向GNET::Octets的方法
/// </summary>
public class UEDataUtil
{
    // The encoding name of role names and chat text in protocols (UTF-16).
    public const string ENCODE_FMT_UNICODE = "UNICODE";
    /// <summary>
    /// 特殊id的配置表Tid
    /// </summary>
    private const uint SPECIAL_ID_CONFIG_TID = 57;

    /// <summary>
    /// 侍从通用配置表Tid
    /// </summary>
    private const uint SERVANT_COMMON_CONFIG_TID = 1122;

    /// <summary>
    ///侍从升阶配置表Tid
    /// </summary>
    private const uint SERVANT_UPGRADE_CONFIG_TID = 1123;

    /// <summary>
    /// 购买体力的配置表TId
    /// </summary>
    private const uint VITAL_BUY_CONFIG_TID = 1465;

    /// <summary>
    /// 最大体力配置表TId
    /// </summary>
    private const uint VITAL_MAX_CONFIG_TID = 1464;

    /// <summary>
    /// 银币抽奖配置表TID
    /// </summary>
    private const uint MONEY_LOTTERY_CONFIG_TID = 1476;

    /// <summary>
    /// 元宝抽奖配置表TID
    /// </summary>
    private const uint DIAMOND_LOTTERY_CONFIG_TID = 1477;

    /// <summary>
    /// 正义值抽奖配置TID
    /// </summary>
    private const uint JUSTICE_LOTTERY_CONFIG_TID = 5724;

    /// <summary>
    /// 荣誉值抽奖配置TID
    /// </summary>
    private const uint HONOR_LOTTERY_CONFIG_TID = 5725;

    /// <summary>
    /// 坐骑抽奖配置TID
    /// </summary>
    private const uint MOUNT_LOTTERY_CONFIG_TID = 8618;

    /// <summary>
    /// 股市坐骑抽奖配置ID
    /// </summary>
    private const uint CASH_MOUNT_LOTTERY_CONFIG_TID = 8843;

    /// <summary>
    /// 阵营功勋（A）的抽奖配置ID
    /// </summary>
    private const uint CAMPA_LOTTERY_CONFIG_TID = 10563;

    /// <summary>
    /// 阵营功勋（B）的抽奖配置ID
    /// </summary>
    private const uint CAMPB_LOTTERY_CONFIG_TID = 10564;

    /// <summary>
    /// 勋章（绑定元宝）的抽奖配置ID
    /// </summary>
    private const uint MEDAL_BINDCASH_LOTTERY_CONFIG_TID = 15592;

    /// <summary>
    /// 勋章（元宝）的抽奖配置ID
    /// </summary>
    private const uint MEDAL_CASH_LOTTERY_CONFIG_TID = 15593;

    /// <summary>
    /// VIP配置TID
    /// </summary>
    private const uint VIP_CONFIG_TID = 1478;

    /// <summary>
    /// 金币购买物品配置表TID
    /// </summary>
    private const uint MIDAS_CONFIG_TID = 2343;

    /// <summary>
    /// 联盟配置表TID
    /// </summary>
    private const uint LEAGUE_CONFIG_TID = 1119;

    /// <summary>
    /// 天梯配置ID
    /// </summary>
    private const uint PVP_LADDER_CONFIG_TID = 4293;

    /// <summary>
    /// 副本消耗次数钻石公式配置Id
    /// </summary>
    private const uint DUNGEON_TIMES_PRICE_CONFIG_TID = 2645;

    /// <summary>
    /// 玩家升级配置表TID
    /// </summary>
    private const uint PLAYER_LEVELEXP_CONFIG_TID = 385;

    /// <summary>
    /// 每日疲劳上限，收益上限等
    /// </summary>
    private const uint FATIGUE_CONFIG_TID = 5402;

    /// <summary>
    /// 联盟公示配置表
    /// </summary>
    private const uint LEAGUE_ACTIVITY_CONFIG_TID = 5493;

    /// <summary>
    /// 3v3竞技场配置ID
    /// </summary>
    private const uint ARNEA3V3_CONFIG_TID = 5470;

    /// <summary>
    /// 离线竞技场副本ID
    /// </summary>
    public const uint OFFLINE_ARENA_DUNGEON_ID = 1447;

    /// <summary>
    /// 强化等级上限配置表ID
    /// </summary>
    public const uint ENHANCE_LEVEL_LIMIT_CONFIG_ID = 447;

    /// <summary>
    /// 战魂乱舞配置TID
    /// </summary>
    public const uint BLOOD_ARENA_CONFIG_TID = 9672;


    /// <summary>
    /// 配置表数据
    /// </summary>
    private static SPECIAL_ID_CONFIG mSpecialIDConf;
    /// <summary>
    /// Indexed directly by profession number. GetCharacterClassConfig only accepts 1 to 6, so slot
    /// 0 is never filled and the array length of 7 marks the end of the valid range.
    /// </summary>
    private static CHARACTER_CLASS_CONFIG[] mArrayCharClassConf = new CHARACTER_CLASS_CONFIG[7];	// 职业配置表
    private static ENEMY_FACTION_CONFIG mEnemyFactionConf;	// 仇敌势力配置表
    private static SERVANT_COMMNON_CONFIG mServantCommonConf;	// 侍从通用配置表
    private static SERVANT_LEVELEXP_CONFIG mServantLevelExpConf;	// 侍从升级配置表
    /// <summary>
    /// Filled by GetVitalBuyConfig on its first successful load and never cleared by anything in
    /// this class.
    /// </summary>
    private static VITAL_BUY_CONFIG mVitalBuyConf;
    private static LEVEL_VITAL_MAX_CONFIG mVitalMaxConf;
    /// <summary>
    /// Every lottery field holds the same LOTTERY_CONFIG type. Only the template id each getter
    /// passes tells them apart.
    /// </summary>
    private static LOTTERY_CONFIG mMoneyLotteryConf;	// 银币抽奖配置表
    private static LOTTERY_CONFIG mDiamondLotteryConf;	// 元宝抽奖配置表
    private static LOTTERY_CONFIG mJusticeLotteryConf;	//正义值抽奖配置表
    private static LOTTERY_CONFIG mHonorLotteryConf;	//荣誉值抽奖配置表
    private static LOTTERY_CONFIG mMountLotteryConf;	//坐骑抽奖配置表
    private static LOTTERY_CONFIG mCashMountLotteryConf;//股市抽奖配置表
    private static LOTTERY_CONFIG mCampALotteryConf;	//阵营功勋（A）抽奖配置表
    private static LOTTERY_CONFIG mCampBLotteryConf;	//阵营功勋（B）抽奖配置表
    private static LOTTERY_CONFIG mMedalBindCashLotteryConf;	//勋章（绑定元宝）抽奖配置表
    private static LOTTERY_CONFIG mMedalCashLotteryConf;	//勋章（元宝）抽奖配置表
    private static LEAGUE_CONFIG mLeagueConf;	//联盟配置表
    /// <summary>
    /// Cache for GetPVPLadderConfig; it stays null until a record under PVP_LADDER_CONFIG_TID casts
    /// to PVPLADDER_CONFIG.
    /// </summary>
    private static PVPLADDER_CONFIG mPVPLadderConf;
    private static DUNGEON_TIMES_PRICE_CONFIG mDungeonTimesPriceConf; //副本消耗次数配置
    private static PLAYER_LEVELEXP_CONFIG mPlayerLevelExpConfig; //玩家升级配置
    private static FATIGUE_CONFIG mFatigueConfig; //获取每日疲劳上限，收益上限等
    private static LEAGUE_ACTIVITY_CONFIG mLeagueActivityConfig; //获取联盟公示配置
    private static ARENA_CONFIG mArenaConfig; //竞技场配置
    private static BLOOD_ARENA_CONFIG mBloodArenaConfig; //战魂乱舞配置
    private static ENHANCE_LEVEL_LIMIT_CONFIG mEnhanceLevelConfig; //强化等级上限配置

    /// <summary>
    /// Loads the ladder table lazily by its fixed id and keeps it in the static field afterwards.
    /// If the data manager returns nothing of this type, the field stays null and the lookup runs
    /// again on the next call.
    /// </summary>
    public static PVPLADDER_CONFIG GetPVPLadderConfig()
    {
        if (mPVPLadderConf == null)
        {
            DATA_TYPE dataType;
            // The out DATA_TYPE is discarded here. Only the as-cast decides acceptance, so a
            // record of a different class under this id yields null.
            mPVPLadderConf = UEGlobal.GetDataMan().GetData(PVP_LADDER_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as PVPLADDER_CONFIG;
        }
        return mPVPLadderConf;
    }

    /// <summary>
    /// 联盟配置表
    /// </summary>
    /// <returns></returns>
    public static LEAGUE_CONFIG GetLeagueConfig()
    {
        // The cached value is checked first, so after one successful load the data manager is not
        // consulted again for the league table.
        if (mLeagueConf == null)
        {
            DATA_TYPE dataType;
            mLeagueConf = UEGlobal.GetDataMan().GetData(LEAGUE_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as LEAGUE_CONFIG;
        }
        return mLeagueConf;
    }

    // 获取特殊id配置表
    public static SPECIAL_ID_CONFIG GetSpecialIDConfig()
    {
        // The character-class, enemy-faction and flower helpers read ids or values out of this
        // table, so their results depend on it loading.
        if (mSpecialIDConf == null)
        {
            DATA_TYPE dataType;
            mSpecialIDConf = UEGlobal.GetDataMan().GetData(SPECIAL_ID_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as SPECIAL_ID_CONFIG;
        }
        return mSpecialIDConf;
    }

    // 获取职业配置表
    public static CHARACTER_CLASS_CONFIG GetCharacterClassConfig(int prof)
    {
        // Rejects professions outside 1 to 6 before indexing, which keeps the array access in
        // bounds. For example, prof 0 or prof 7 returns null without touching the cache.
        if (prof <= 0 || prof >= 7)
            return null;

        // Each profession slot is filled on its own. A failed load leaves only that slot null, so
        // it is retried on the next call for that profession.
        if (mArrayCharClassConf[prof] == null)
        {
            // The table id is not a constant here. The profession maps through
            // character_class_conf_id: prof 3 reads entry 3 of that array, and the result is
            // cached in slot 3.
            SPECIAL_ID_CONFIG config = UEDataUtil.GetSpecialIDConfig();
            if (config != null)
            {
                DATA_TYPE data_type;
                // If the special-id config itself is missing, this branch is skipped and the slot
                // stays null.
                mArrayCharClassConf[prof] = UEGlobal.GetDataMan().GetData(config.character_class_conf_id[prof], ID_SPACE.ID_SPACE_CONFIG, out data_type) as CHARACTER_CLASS_CONFIG;;
            }
        }
        return mArrayCharClassConf[prof];
    }

    // 获取仇敌势力配置表
    public static ENEMY_FACTION_CONFIG GetEnemyFactionConfig()
    {
        if (mEnemyFactionConf == null)
        {
            // Resolved in two steps. The special-id config supplies enemy_faction_conf_id, which
            // is then looked up in the config space. Without the special-id config the field stays
            // null.
            SPECIAL_ID_CONFIG config = UEDataUtil.GetSpecialIDConfig();
            if (config != null)
            {
                DATA_TYPE data_type;
                mEnemyFactionConf = UEGlobal.GetDataMan().GetData(config.enemy_faction_conf_id, ID_SPACE.ID_SPACE_CONFIG, out data_type) as ENEMY_FACTION_CONFIG;
            }
        }
        return mEnemyFactionConf;
    }

    public static SERVANT_COMMNON_CONFIG GetServantCommonConfig()
    {
        // Cached singleton keyed by SERVANT_COMMON_CONFIG_TID; a failed cast leaves the field null
        // for a retry next time.
        if (mServantCommonConf == null)
        {
            DATA_TYPE data_type;
            mServantCommonConf = UEGlobal.GetDataMan().GetData(SERVANT_COMMON_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out data_type) as SERVANT_COMMNON_CONFIG;
        }
        return mServantCommonConf;
    }

    public static SERVANT_LEVELEXP_CONFIG GetServantLevelExpConfig()
    {
        // Reads the id named SERVANT_UPGRADE_CONFIG_TID and keeps the record only if it casts to
        // SERVANT_LEVELEXP_CONFIG.
        if (mServantLevelExpConf == null)
        {
            DATA_TYPE data_type;
            mServantLevelExpConf = UEGlobal.GetDataMan().GetData(SERVANT_UPGRADE_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out data_type) as SERVANT_LEVELEXP_CONFIG;
        }
        return mServantLevelExpConf;
    }

    /// <summary>
    ///  获取购买体力配置表
    /// </summary>
    /// <returns></returns>
    public static VITAL_BUY_CONFIG GetVitalBuyConfig()
    {
        // Loaded on first use from VITAL_BUY_CONFIG_TID. Callers get the same instance on every
        // later call.
        if (mVitalBuyConf == null)
        {
            DATA_TYPE dataType;
            mVitalBuyConf = UEGlobal.GetDataMan().GetData(VITAL_BUY_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as VITAL_BUY_CONFIG;
        }
        return mVitalBuyConf;
    }

    public static LEVEL_VITAL_MAX_CONFIG GetVitalMaxConfig()
    {
        // Per-level vital maximum table from VITAL_MAX_CONFIG_TID, cached after the first
        // successful cast.
        if (mVitalMaxConf == null)
        {
            DATA_TYPE dataType;
            mVitalMaxConf = UEGlobal.GetDataMan().GetData(VITAL_MAX_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as LEVEL_VITAL_MAX_CONFIG;
        }
        return mVitalMaxConf;
    }

    /// <summary>
    /// 获取勋章（绑定元宝）抽奖配置表
    /// </summary>
    /// <returns></returns>
    public static LOTTERY_CONFIG GetMedalBindCashLotteryConfig()
    {
        // The bound-cash and cash medal lotteries use separate ids and separate cache fields, so
        // each loads on its own first use.
        if (mMedalBindCashLotteryConf == null)
        {
            DATA_TYPE dataType;
            mMedalBindCashLotteryConf = UEGlobal.GetDataMan().GetData(MEDAL_BINDCASH_LOTTERY_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as LOTTERY_CONFIG;
        }
        return mMedalBindCashLotteryConf;
    }

    /// <summary>
    /// 获取勋章（元宝）抽奖配置表
    /// </summary>
    /// <returns></returns>
    public static LOTTERY_CONFIG GetMedalCashLotteryConfig()
    {
        if (mMedalCashLotteryConf == null)
        {
            DATA_TYPE dataType;
            mMedalCashLotteryConf = UEGlobal.GetDataMan().GetData(MEDAL_CASH_LOTTERY_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as LOTTERY_CONFIG;
        }
        return mMedalCashLotteryConf;
    }

    /// <summary>
    /// All lottery getters return LOTTERY_CONFIG and differ only in the constant and field they
    /// use. Pairing a getter with the wrong constant would still compile and would return another
    /// lottery's table.
    /// </summary>
    public static LOTTERY_CONFIG GetMoneyLotteryConfig()
    {
        if (mMoneyLotteryConf == null)
        {
            DATA_TYPE dataType;
            mMoneyLotteryConf = UEGlobal.GetDataMan().GetData(MONEY_LOTTERY_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as LOTTERY_CONFIG;
        }
        return mMoneyLotteryConf;
    }

    /// <summary>
    /// Same lazy pattern as the money lottery, keyed by DIAMOND_LOTTERY_CONFIG_TID.
    /// </summary>
    public static LOTTERY_CONFIG GetDiamondLotteryConfig()
    {
        if (mDiamondLotteryConf == null)
        {
            DATA_TYPE dataType;
            mDiamondLotteryConf = UEGlobal.GetDataMan().GetData(DIAMOND_LOTTERY_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as LOTTERY_CONFIG;
        }
        return mDiamondLotteryConf;
    }
    public static LOTTERY_CONFIG GetJusticeLotteryConfig()
    {
        // Justice-value lottery table; null is not cached, so a missing record is looked up again
        // on every call.
        if (mJusticeLotteryConf == null)
        {
            DATA_TYPE dataType;
            mJusticeLotteryConf = UEGlobal.GetDataMan().GetData(JUSTICE_LOTTERY_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as LOTTERY_CONFIG;
        }
        return mJusticeLotteryConf;
    }
    public static LOTTERY_CONFIG GetHonorLotteryConfig()
    {
        // Honor-value lottery table, loaded once from HONOR_LOTTERY_CONFIG_TID.
        if (mHonorLotteryConf == null)
        {
            DATA_TYPE dataType;
            mHonorLotteryConf = UEGlobal.GetDataMan().GetData(HONOR_LOTTERY_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as LOTTERY_CONFIG;
        }
        return mHonorLotteryConf;
    }
    public static LOTTERY_CONFIG GetMountLotteryConfig()
    {
        // Mount lottery, keyed by MOUNT_LOTTERY_CONFIG_TID. It is a different table from the
        // cash-mount lottery below.
        if (mMountLotteryConf == null)
        {
            DATA_TYPE dataType;
            mMountLotteryConf = UEGlobal.GetDataMan().GetData(MOUNT_LOTTERY_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as LOTTERY_CONFIG;
        }
        return mMountLotteryConf;
    }
    public static LOTTERY_CONFIG GetCashMountLotteryConfig()
    {
        // Cash-mount lottery from CASH_MOUNT_LOTTERY_CONFIG_TID, held in its own field.
        if (mCashMountLotteryConf == null)
        {
            DATA_TYPE dataType;
            mCashMountLotteryConf = UEGlobal.GetDataMan().GetData(CASH_MOUNT_LOTTERY_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as LOTTERY_CONFIG;
        }
        return mCashMountLotteryConf;
    }
    public static LOTTERY_CONFIG GetCampALotteryConfig()
    {
        // Camp A and camp B lotteries are separate tables with separate ids. The getter chosen
        // must match the camp.
        if (mCampALotteryConf == null)
        {
            DATA_TYPE dataType;
            mCampALotteryConf = UEGlobal.GetDataMan().GetData(CAMPA_LOTTERY_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as LOTTERY_CONFIG;
        }
        return mCampALotteryConf;
    }
    public static LOTTERY_CONFIG GetCampBLotteryConfig()
    {
        if (mCampBLotteryConf == null)
        {
            DATA_TYPE dataType;
            mCampBLotteryConf = UEGlobal.GetDataMan().GetData(CAMPB_LOTTERY_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as LOTTERY_CONFIG;
        }
        return mCampBLotteryConf;
    }
    /// <summary>
    /// Per-id essence lookup with no caching. Id 0 short-circuits to null, and a record is returned
    /// only if the as-cast succeeds and the data manager also reports DT_EQUIPMENT_ESSENCE.
    /// </summary>
    public static EQUIPMENT_ESSENCE GetEquipEssence(uint tid)
    {
        if (tid == 0) return null;
        DATA_TYPE dataType;
        // Essence lookups go through UEGlobal.GetGame().DataMan and the ESSENCE id space, while
        // most config lookups here use UEGlobal.GetDataMan() and the CONFIG space.
        EQUIPMENT_ESSENCE essence = UEGlobal.GetGame().DataMan.GetData(tid, ID_SPACE.ID_SPACE_ESSENCE, out dataType) as EQUIPMENT_ESSENCE;
        if (essence != null && dataType == DATA_TYPE.DT_EQUIPMENT_ESSENCE)
            return essence;
        else
            return null;
    }
    /// <summary>
    /// Same two-condition check as GetEquipEssence, but the record must be reported as
    /// DT_GEM_ESSENCE.
    /// </summary>
    public static GEM_ESSENCE GetGemEssence(uint tid)
    {
        if (tid == 0) return null;
        DATA_TYPE gameDataType;
        GEM_ESSENCE gemEssence = UEGlobal.GetGame().DataMan.GetData(tid, ID_SPACE.ID_SPACE_ESSENCE, out gameDataType) as GEM_ESSENCE;
        if (gemEssence != null && gameDataType == DATA_TYPE.DT_GEM_ESSENCE)
            return gemEssence;
        else
            return null;
    }
    /// <summary>
    /// Equip-soul essence. The local variable name is shared with the gem lookup, but the cast and
    /// type check target EQUIPSOUL_ESSENCE.
    /// </summary>
    public static EQUIPSOUL_ESSENCE GetEquipSoulEssence(uint tid)
    {
        if (tid == 0) return null;
        DATA_TYPE gameDataType;
        EQUIPSOUL_ESSENCE gemEssence = UEGlobal.GetGame().DataMan.GetData(tid, ID_SPACE.ID_SPACE_ESSENCE, out gameDataType) as EQUIPSOUL_ESSENCE;
        if (gemEssence != null && gameDataType == DATA_TYPE.DT_EQUIPSOUL_ESSENCE)
            return gemEssence;
        else
            return null;
    }
    /// <summary>
    /// Mount equipment essence from the ESSENCE space; id 0 and any type mismatch both give null.
    /// </summary>
    public static MOUNT_EQUIP_ESSENCE GetMountEquipEssence(uint tid)
    {
        if (tid == 0)
            return null;
        DATA_TYPE gameDataType;
        MOUNT_EQUIP_ESSENCE essence = UEGlobal.GetGame().DataMan.GetData(tid, ID_SPACE.ID_SPACE_ESSENCE, out gameDataType) as MOUNT_EQUIP_ESSENCE;
        if (essence != null && gameDataType == DATA_TYPE.DT_MOUNT_EQUIP_ESSENCE)
            return essence;
        else
            return null;
    }
    /// <summary>
    /// A config-space record fetched through GetGame().DataMan. It is accepted only when reported
    /// as DT_MOUNT_EQUIP_UPGRADE_CONFIG.
    /// </summary>
    public static MOUNT_EQUIP_UPGRADE_CONFIG GetMountEquipUpgradeTable(uint tid)
    {
        if (tid == 0)
            return null;
        DATA_TYPE data_type;
        MOUNT_EQUIP_UPGRADE_CONFIG table = UEGlobal.GetGame().DataMan.GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out data_type) as MOUNT_EQUIP_UPGRADE_CONFIG;
        if (table != null && data_type == DATA_TYPE.DT_MOUNT_EQUIP_UPGRADE_CONFIG)
            return table;
        else
            return null;
    }
    /// <summary>
    /// Path-move table by id. Nothing is cached, so each call goes to the data manager.
    /// </summary>
    public static PATH_MOVE_CONFIG GetPathMoveConfig(uint tid)
    {
        if (tid == 0)
            return null;
        DATA_TYPE data_type;
        PATH_MOVE_CONFIG config = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out data_type) as PATH_MOVE_CONFIG;
        if (config != null && data_type == DATA_TYPE.DT_PATH_MOVE_CONFIG)
            return config;
        else
            return null;
    }

    /// <summary>
    /// 获取坐骑配置表
    /// </summary>
    /// <param name="tid"></param>
    /// <returns></returns>
    public static MOUNT_CONFIG GetMountConfig(uint tid)
    {
        // Id 0 returns null straight away, before the data manager is called.
        if (tid == 0)
            return null;
        DATA_TYPE dataType;
        MOUNT_CONFIG config = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as MOUNT_CONFIG;
        if (config != null && dataType == DATA_TYPE.DT_MOUNT_CONFIG)
            return config;
        else
            return null;
    }

    /// <summary>
    /// 坐骑阶级表
    /// </summary>
    public static MOUNT_STAGE_CONFIG GetMountStageConfig(uint tid)
    {
        // Mount stage table; the returned record must report DT_MOUNT_STAGE_CONFIG as well as cast
        // correctly.
        if (tid == 0)
            return null;
        DATA_TYPE dataType;
        MOUNT_STAGE_CONFIG config = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as MOUNT_STAGE_CONFIG;
        if (config != null && dataType == DATA_TYPE.DT_MOUNT_STAGE_CONFIG)
            return config;
        else
            return null;
    }

    /// <summary>
    /// 获取坐骑升星配置表
    /// </summary>
    /// <param name="tid"></param>
    /// <returns></returns>
    public static MOUNT_STAR_CONFIG GetMountStarConfig(int tid)
    {
        // tid arrives as int and is cast to uint for the lookup. A negative value wraps: -1
        // becomes 4294967295, which passes this zero check.
        if (tid == 0)
            return null;
        DATA_TYPE dataType;
        MOUNT_STAR_CONFIG config = UEGlobal.GetDataMan().GetData((uint)tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as MOUNT_STAR_CONFIG;
        if (config != null && dataType == DATA_TYPE.DT_MOUNT_STAR_CONFIG)
            return config;
        else
            return null;
    }

    /// <summary>
    /// Unlike the singleton getters above, the Midas table is not cached. Every call queries the
    /// data manager and checks the type again.
    /// </summary>
    public static MIDAS_CONFIG GetMidasConfig()
    {
        DATA_TYPE dataType;
        MIDAS_CONFIG config = UEGlobal.GetDataMan().GetData(MIDAS_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as MIDAS_CONFIG;
        if (config != null && dataType == DATA_TYPE.DT_MIDAS_CONFIG)
            return config;
        else
            return null;
    }

    /// <summary>
    /// VIP table is also fetched fresh on every call and is accepted only when reported as
    /// DT_VIP_CONFIG.
    /// </summary>
    public static VIP_CONFIG GetVipConfig()
    {
        DATA_TYPE dataType;
        VIP_CONFIG config = UEGlobal.GetDataMan().GetData(VIP_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as VIP_CONFIG;
        if (config != null && dataType == DATA_TYPE.DT_VIP_CONFIG)
            return config;
        else
            return null;
    }
    /// <summary>
    /// 获取副本详细信息
    /// </summary>
    /// <param name="templId"></param>
    /// <returns></returns>
    public static DYNAMIC_INSTANCE_CONFIG GetDungeonConfig(uint templId)
    {
        // There is no zero-id short-circuit here. Id 0 is passed to the data manager, and the
        // result relies on the cast and type checks alone.
        DATA_TYPE dataType;
        DYNAMIC_INSTANCE_CONFIG config = UEGlobal.GetDataMan().GetData(templId, ID_SPACE.ID_SPACE_CONFIG, out dataType) as DYNAMIC_INSTANCE_CONFIG;
        if (config != null && dataType == DATA_TYPE.DT_DYNAMIC_INSTANCE_CONFIG)
        {
            return config;
        }


        return null;
    }

    public static COPY_WIPEOUT_CONFIG GetDungeonWipeoutConfig(uint templId)
    {
        // Wipeout table keyed by the same template id that callers pass for the dungeon. It is
        // accepted only as DT_COPY_WIPEOUT_CONFIG.
        DATA_TYPE dataType;
        COPY_WIPEOUT_CONFIG config = UEGlobal.GetDataMan().GetData(templId, ID_SPACE.ID_SPACE_CONFIG, out dataType) as COPY_WIPEOUT_CONFIG;
        if (config != null && dataType == DATA_TYPE.DT_COPY_WIPEOUT_CONFIG)
        {
            return config;
        }
        return null;
    }

    /// <summary>
    /// 获取玩家升级配置表
    /// </summary>
    /// <returns></returns>
    public static PLAYER_LEVELEXP_CONFIG GetPlayerLevelExpConfig()
    {
        // Guarded: while the data manager is not yet available, this returns null without caching.
        // A call made after setup then loads and keeps the table.
        if (mPlayerLevelExpConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mPlayerLevelExpConfig = UEGlobal.GetDataMan().GetData(PLAYER_LEVELEXP_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as PLAYER_LEVELEXP_CONFIG;
        }
        return mPlayerLevelExpConfig;
    }

    /// <summary>
    /// 翅膀基础表
    /// </summary>
    /// <param name="tid"></param>
    /// <returns></returns>
    public static WING_CONFIG GetWingConfig(uint tid)
    {
        // Wing base table by id; also used by GetWingQuenchingConfig to find the quenching id.
        if (tid == 0)
            return null;
        DATA_TYPE dataType;
        WING_CONFIG config = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as WING_CONFIG;
        if (config != null && dataType == DATA_TYPE.DT_WING_CONFIG)
            return config;
        else
            return null;
    }

    /// <summary>
    /// 翅膀淬炼配置表
    /// </summary>
    /// <param name="WingId"></param>
    /// <returns></returns>
    public static WING_QUENCHING_CONFIG GetWingQuenchingConfig(uint WingId)
    {
        // Takes a wing id, not a quenching id. It resolves the wing first and then follows its
        // quenching_tid, so an unknown wing gives null before the second lookup.
        if (WingId == 0)
            return null;
        WING_CONFIG TableWing = UEDataUtil.GetWingConfig(WingId);
        if (TableWing == null)
            return null;

        DATA_TYPE dataType;
        // The second lookup uses the id stored in the wing record. A wing whose quenching_tid
        // names some other kind of record fails the type check and yields null.
        WING_QUENCHING_CONFIG config = UEGlobal.GetDataMan().GetData(TableWing.quenching_tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as WING_QUENCHING_CONFIG;
        if (config != null && dataType == DATA_TYPE.DT_WING_QUENCHING_CONFIG)
            return config;
        else
            return null;
    }

    /// <summary>
    /// 翅膀强化配置表
    /// </summary>
    /// <param name="tid"></param>
    /// <returns></returns>
    public static WING_UPGRADE_CONFIG GetWingUpgradeConfig(uint tid)
    {
        // Wing upgrade table by id, with the usual zero check, cast and DATA_TYPE check.
        if (tid == 0)
            return null;
        DATA_TYPE dataType;
        WING_UPGRADE_CONFIG config = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as WING_UPGRADE_CONFIG;
        if (config != null && dataType == DATA_TYPE.DT_WING_UPGRADE_CONFIG)
            return config;
        else
            return null;
    }

    /// <summary>
    /// 获取每日疲劳上限，收益上限等
    /// </summary>
    /// <returns></returns>
    public static FATIGUE_CONFIG GetFatigueConfig()
    {
        // Daily fatigue and earning limits, cached after first load and guarded against a missing
        // data manager.
        if (mFatigueConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mFatigueConfig = UEGlobal.GetDataMan().GetData(FATIGUE_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as FATIGUE_CONFIG;
        }
        return mFatigueConfig;
    }

    /// <summary>
    /// 获取联盟公告配置
    /// </summary>
    /// <returns></returns>
    public static LEAGUE_ACTIVITY_CONFIG GetLeagueActivityConfig()
    {
        // League activity table; null from a missing data manager is not cached, so it is retried.
        if (mLeagueActivityConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mLeagueActivityConfig = UEGlobal.GetDataMan().GetData(LEAGUE_ACTIVITY_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as LEAGUE_ACTIVITY_CONFIG;
        }
        return mLeagueActivityConfig;
    }

    /// <summary>
    /// 竞技场配置
    /// </summary>
    /// <returns></returns>
    public static ARENA_CONFIG GetArenaConfig()
    {
        // Arena table loaded from ARNEA3V3_CONFIG_TID and kept in mArenaConfig.
        if (mArenaConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mArenaConfig = UEGlobal.GetDataMan().GetData(ARNEA3V3_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as ARENA_CONFIG;
        }
        return mArenaConfig;
    }

    /// <summary>
    /// 战魂乱舞配置
    /// </summary>
    /// <returns></returns>
    public static BLOOD_ARENA_CONFIG GetBloodArenaConfig()
    {
        // Blood arena table from the public BLOOD_ARENA_CONFIG_TID, cached once loaded.
        if (mBloodArenaConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mBloodArenaConfig = UEGlobal.GetDataMan().GetData(BLOOD_ARENA_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as BLOOD_ARENA_CONFIG;
        }
        return mBloodArenaConfig;
    }

    /// <summary>
    /// 强化等级上限配置
    /// </summary>
    /// <returns></returns>
    public static ENHANCE_LEVEL_LIMIT_CONFIG GetEnhanceLevelConfig()
    {
        // Enhance level cap table from ENHANCE_LEVEL_LIMIT_CONFIG_ID, cached once loaded.
        if (mEnhanceLevelConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mEnhanceLevelConfig = UEGlobal.GetDataMan().GetData(ENHANCE_LEVEL_LIMIT_CONFIG_ID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as ENHANCE_LEVEL_LIMIT_CONFIG;
        }
        return mEnhanceLevelConfig;
    }

    #region 道具根据Tid获取相关配置数据

    /// <summary>
    /// 道具信息缓存
    /// </summary>
    private static IvtrCache cache = new IvtrCache();

    /// <summary>
    /// Delegates to the shared IvtrCache, so repeated calls with the same id usually return the
    /// same UEIvtrItem instance. Callers should treat it as shared rather than modify it.
    /// </summary>
    public static UEIvtrItem GetIvrtInfo(uint tid)
    {
        return cache.GetItemInfo(tid);
    }

    public static string GetDropSound(uint tid)
    {
        return null;
    }

    public static string GetPickSound(uint tid)
    {
        return null;
    }

    /// <summary>
    /// Returns an empty string rather than null when no item exists for the id, including id 0.
    /// </summary>
    public static string GetDropModel(uint tid)
    {
        UEIvtrItem item = GetIvrtInfo(tid);
        return item != null ? item.GetDropModel() : string.Empty;
    }

    /// <summary>
    /// Icon name from the cached item. Unknown ids give an empty string.
    /// </summary>
    public static string GetFileIcon(uint tid)
    {
        UEIvtrItem item = GetIvrtInfo(tid);
        return item != null ? item.GetIconName() : string.Empty;
    }

    /// <summary>
    /// Quality defaults to 0 for unknown ids, which cannot be told apart from a real quality of 0.
    /// </summary>
    public static int GetItemQuality(uint tid)
    {
        UEIvtrItem item = GetIvrtInfo(tid);
        return item != null ? item.Quality : 0;
    }

    /// <summary>
    /// ProcType defaults to 0 when the item cannot be built.
    /// </summary>
    public static uint GetProcType(uint tid)
    {
        UEIvtrItem item = GetIvrtInfo(tid);
        return item != null ? item.ProcType : 0;
    }

    /// <summary>
    /// Display name, or an empty string when the id resolves to no item.
    /// </summary>
    public static string GetItemName(uint tid)
    {
        UEIvtrItem item = GetIvrtInfo(tid);
        return item != null ? item.Name : string.Empty;
    }

    #endregion 道具根据Tid获取相关配置数据

    #region GNET::OctetsStream 数据

    /// <summary>
    /// 解析普通字符串
    /// </summary>
    /// <param name="str"></param>
    /// <param name="os"></param>
    /// <param name="marshalSize"></param>
    public static void MarshalString(string str, ref GNET.Common.OctetsStreamLE os, bool marshalSize = true)
    {
        // Null is written as an empty string. With marshalSize on, that produces a zero length
        // prefix and no payload bytes.
        if (str == null)
            str = string.Empty;
        // Encodes with the UNICODE name (UTF-16 per ENCODE_FMT_UNICODE) and takes the raw buffer.
        // The length prefix therefore counts bytes, not characters: "ab" is 4 bytes.
        byte[] data = GNET.Common.Octets.wrap(str, "UNICODE").buffer;
        // With marshalSize off, no length is written and the bytes follow directly, so the reader
        // must know the length some other way.
        if (marshalSize)
            os.marshal(data.Length);
        // Bytes are pushed one at a time right after any prefix, so prefix and payload stay
        // adjacent in the stream.
        for (int i = 0; i < data.Length; i++)
            os.push_back(data[i]);
    }

    
    /// <summary>
    /// 解析普通字符串
    /// </summary>
    /// <param name="str"></param>
    /// <param name="os"></param>
    /// <param name="marshalSize"></param>
    public static void MarshalStringUTF8(string str, ref GNET.Common.OctetsStreamLE os, bool marshalSize = true)
    {
        if (str == null)
            str = string.Empty;
        // Same layout as MarshalString but UTF-8 encoded, so the byte count differs from the
        // UTF-16 version: "a" is 1 byte here and 2 there.
        byte[] data = GNET.Common.Octets.wrap(str, "UTF8").buffer;
        if (marshalSize)
            os.marshal(data.Length);
        for (int i = 0; i < data.Length; i++)
            os.push_back(data[i]);
    }

    /// <summary>
    /// 解析普通字符串
    /// </summary>
    /// <param name="str"></param>
    /// <param name="marshalSize"></param>
    public static GNET.Common.OctetsStreamLE MarshalString(string str, bool marshalSize = true)
    {
        // Builds a fresh stream and writes the bare UTF-16 bytes with no length prefix, which
        // suits callers that need only the encoded text.
        GNET.Common.OctetsStreamLE os = new GNET.Common.OctetsStreamLE();
        UEDataUtil.MarshalString(str, ref os, false);
        return os;
    }

    /// <summary>
    /// 将字节流解析成普通字符串
    /// </summary>
    /// <param name="os"></param>
    /// <returns></returns>
    public static string UnmarshalString(GNET.Common.Octets os)
    {
        // Decodes with the UNICODE name, matching the encoding MarshalString writes.
        return os.getString("UNICODE");
    }

    /// <summary>
    /// 将字节流解析成utf8字符串
    /// </summary>
    /// <param name="os"></param>
    /// <returns></returns>
    public static string UnmarshalStringByUTF8(GNET.Common.Octets os)
    {
        // UTF-8 counterpart for text written by MarshalStringUTF8.
        return os.getString("UTF-8");
    }

    /// <summary>
    /// 字符串Octens 封装
    /// 将Octens转换成小端
    /// </summary>
    /// <param name="os"></param>
    /// <returns></returns>
    public static GNET.Common.OctetsStreamLE ConvertOctetsToLE(GNET.Common.Octets os)
    {
        // Null input gives null. Otherwise a new little-endian stream is loaded from os.getBytes()
        // through replace, so the data can be read with the LE stream's methods.
        if (os != null)
        {
            GNET.Common.OctetsStreamLE osLE = new GNET.Common.OctetsStreamLE();
            osLE.replace(os.getBytes());
            return osLE;
        }
        return null;
    }
    #endregion

    #region 计算用的通用方法

    /// <summary>
    /// Rounds a player level down to a multiple of 20 with integer division, then maps 0 to 1.
    /// Level 45 gives 40, level 20 gives 20, and level 19 gives 0, which becomes 1.
    /// </summary>
    public static int GetEquipLvByPlayerLv(int playerLv)
    {
        int mod = 20;
        // C# integer division truncates toward zero, so -5 also lands on 0 and then 1, while -25
        // gives -20.
        int equipLv = playerLv / mod * mod;
        if (equipLv == 0)
            equipLv = 1;
        return equipLv;
    }
    #endregion 计算用的通用方法

    #region 获取各类配置需要的方法

    /// <summary>
    /// Built once by GetFlowerInfos and then shared by every caller.
    /// </summary>
    static List<FlowerInfo> msFlowerInfos;

    /// <summary>
    /// Builds one FlowerInfo per send_flowers entry, in array order, with flowerNum set from that
    /// entry. After the first call the same list instance is returned, so changes made by one
    /// caller are seen by all.
    /// </summary>
    public static List<FlowerInfo> GetFlowerInfos()
    {
        if (null == msFlowerInfos)
        {
            msFlowerInfos = new List<FlowerInfo>();

            // The loop bound reads send_flowers.Length on each pass. An empty array gives an empty
            // but non-null cached list that is never rebuilt.
            for (int i = 0; i < GetSpecialIDConfig().send_flowers.Length; i++)
            {
                FlowerInfo info = new FlowerInfo();
                info.flowerNum = GetSpecialIDConfig().send_flowers[i];
                msFlowerInfos.Add(info);
            }
        }
        return msFlowerInfos;
    }

    #endregion

    #region 家园相关的配置
    /// <summary>
    /// 家园拜访配置表
    /// </summary>
    private static HOME_VISIT_CONFIG mHomeVisitConfig;
    /// <summary>
    /// 拜访配置中的表名
    /// </summary>
    public const uint HOME_VISIT_CONFIG_TID = 10433;
   
    public static HOME_VISIT_CONFIG GetHomeVistConfig()
    {
        // Home visit table, loaded once by the public HOME_VISIT_CONFIG_TID and kept while
        // non-null.
        if (mHomeVisitConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mHomeVisitConfig = UEGlobal.GetDataMan().GetData(HOME_VISIT_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as HOME_VISIT_CONFIG;
        }
        return mHomeVisitConfig;
    }

    /// <summary>
    /// 家园家具类型配置表
    /// </summary>
    /// <param name="suitTid"></param>
    /// <returns></returns>
    public static FURNITURE_SUITE_CONFIG GetHomeFurnitureSuitConfig(uint suitTid)
    {
        // Starts as null, so a missing data manager or a record that is not a
        // FURNITURE_SUITE_CONFIG both return null.
        FURNITURE_SUITE_CONFIG furnitureSuitConfig = null;

        if (UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            // Not cached, and the DATA_TYPE out value is ignored; only the as-cast filters the
            // record. Id 0 is passed through unchanged.
            furnitureSuitConfig = UEGlobal.GetDataMan().GetData(suitTid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as FURNITURE_SUITE_CONFIG;
        }

        return furnitureSuitConfig;
    }


    /// <summary>
    /// 家园舒适度配置表Id
    /// </summary>
    public const uint HOME_COMFORT_CONFIG_TID = 10483;

    /// <summary>
    /// 家园家具能使用的位置
    /// </summary>
    private static HOME_COMFORT_CONFIG mHomeComfortConfig;

    public static HOME_COMFORT_CONFIG GetHomeComfortConfig()
    {
        // Comfort table keyed by HOME_COMFORT_CONFIG_TID, cached after first successful load.
        if (mHomeComfortConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mHomeComfortConfig = UEGlobal.GetDataMan().GetData(HOME_COMFORT_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as HOME_COMFORT_CONFIG;
        }
        return mHomeComfortConfig;
    }

    /// <summary>
    /// 家园家具升级表
    /// </summary>
    /// <param name="upgradeTid"></param>
    /// <returns></returns>
    public static FURNITURE_UPGRADE_CONFIG GetHomeFurnitureUpGradeConfig(uint upgradeTid)
    {
        // Furniture upgrade lookup follows the same uncached, cast-only pattern as the suite
        // lookup above.
        FURNITURE_UPGRADE_CONFIG furnitureUpGradeConfig = null;

        if (UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            furnitureUpGradeConfig = UEGlobal.GetDataMan().GetData(upgradeTid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as FURNITURE_UPGRADE_CONFIG;
        }

        return furnitureUpGradeConfig;
    }

    #endregion

    #region 闯塔配置表

    /// <summary>
    /// 闯塔配置表ID
    /// </summary>
    public const uint TOWER_CONFIG_TID = 11042;

    /// <summary>
    /// 挑战塔配置表ID
    /// </summary>
    public const uint TOWER_CHALLENGE_CONFIG_TID = 12791;

    /// <summary>
    /// Both tower fields share the TOWER_CONFIG type but come from different ids and are cached
    /// separately, so loading one does not fill the other.
    /// </summary>
    private static TOWER_CONFIG mTowerConfig;
    private static TOWER_CONFIG mTowerChallengeConfig;
    /// <summary>
    /// 闯塔配置
    /// </summary>
    /// <returns></returns>
    public static TOWER_CONFIG GetTowerConfig()
    {
        // Climbing tower table from TOWER_CONFIG_TID.
        if (mTowerConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mTowerConfig = UEGlobal.GetDataMan().GetData(TOWER_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as TOWER_CONFIG;
        }
        return mTowerConfig;
    }

    /// <summary>
    /// 挑战塔配置
    /// </summary>
    /// <returns></returns>
    public static TOWER_CONFIG GetTowerChallengeConfig()
    {
        // Challenge tower table from TOWER_CHALLENGE_CONFIG_TID, cast to the same TOWER_CONFIG
        // class.
        if (mTowerChallengeConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mTowerChallengeConfig = UEGlobal.GetDataMan().GetData(TOWER_CHALLENGE_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as TOWER_CONFIG;
        }
        return mTowerChallengeConfig;
    }
    
    #endregion

    #region 服务器进度

    /// <summary>
    /// 服务器进度配置表ID
    /// </summary>
    public const uint SERVER_PROGRESS_ID = 8578;

    private static ServerProgressConfig mSerProgressConfig;		// 服务器进度配置表
    public static ServerProgressConfig GetServerProgressConfig()
    {
        // Server progress table, cached after first load and skipped while the data manager is
        // absent.
        if (mSerProgressConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mSerProgressConfig = UEGlobal.GetDataMan().GetData(SERVER_PROGRESS_ID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as ServerProgressConfig;
        }
        return mSerProgressConfig;
    }

    #endregion 服务器进度

    #region 战场信息

    /// <summary>
    /// 阵营战配置表ID
    /// </summary>
    public const uint CAMP_BATTLE_ID = 8970;

    private static CampBattleConfig mCampBattleConfig;		// 阵营战配置表
    public static CampBattleConfig GetCampBattleConfig()
    {
        // Camp battle table by CAMP_BATTLE_ID, cached in mCampBattleConfig.
        if (mCampBattleConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mCampBattleConfig = UEGlobal.GetDataMan().GetData(CAMP_BATTLE_ID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as CampBattleConfig;
        }
        return mCampBattleConfig;
    }

    #endregion 战场信息

    #region 客户端重构或新添加的配置表

    /// <summary>
    /// 侍从淬炼配置表
    /// </summary>
    public const uint SERVANT_REFINE_CONFIG_TID = 9723;
    private static SERVANT_REFINE_CONFIG mServantRefineConfig;
    public static SERVANT_REFINE_CONFIG GetServantRefineConfig()
    {
        // Servant refine table from SERVANT_REFINE_CONFIG_TID, loaded lazily like the other
        // singletons.
        if (mServantRefineConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mServantRefineConfig = UEGlobal.GetDataMan().GetData(SERVANT_REFINE_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as SERVANT_REFINE_CONFIG;
        }
        return mServantRefineConfig;
    }

    public const uint WIPEOUT_WEEK_TASK_CONFIG_TID = 10229;
    private static WIPEOUT_WEEK_TASK_CONFIG mWipeoutWeekTaskConfig;
    public static WIPEOUT_WEEK_TASK_CONFIG GetWipeoutWeekTaskConfig()
    {
        // Weekly wipeout task table; it stays null and is retried until the data manager can
        // supply it.
        if (mWipeoutWeekTaskConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mWipeoutWeekTaskConfig = UEGlobal.GetDataMan().GetData(WIPEOUT_WEEK_TASK_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as WIPEOUT_WEEK_TASK_CONFIG;
        }
        return mWipeoutWeekTaskConfig;
    }

    #endregion
    #region 红包

    /// <summary>
    /// 红包配置表
    /// </summary>
    public const uint RED_PACKET_CONFIG_TID = 12144;
    private static RED_PACKET_CONFIG mRedPacketConfig;

    public static RED_PACKET_CONFIG GetRedPacketConfig()
    {
        // Red packet table, cached after the first successful cast.
        if (mRedPacketConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mRedPacketConfig = UEGlobal.GetDataMan().GetData(RED_PACKET_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as RED_PACKET_CONFIG;
        }
        return mRedPacketConfig;
    }

    #endregion

    #region 格子大乱斗

    /// <summary>
    /// 格子大乱斗配置表
    /// </summary>
    public const uint CHAOSMAZE_CONFIG_TID = 14109;
    private static CHAOSMAZE_CONFIG mChaosMazeConfig = null;
    public static CHAOSMAZE_CONFIG GetChaosMazeConfig()
    {
        // This getter checks only its own field before calling GetDataMan(), with no data-manager
        // guard in the condition.
        if (mChaosMazeConfig == null)
        {
            DATA_TYPE dataType;
            mChaosMazeConfig = UEGlobal.GetDataMan().GetData(CHAOSMAZE_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as CHAOSMAZE_CONFIG;
        }
        return mChaosMazeConfig;
    }

    #endregion

    #region 末日回廊

    /// <summary>
    /// 末日回廊的配置表ID
    /// </summary>
    public const uint APOCALYPSEMAZE_CONFIG_TID = 18282;
    private static APOCALYPSE_MAZE_CONFIG mApocalypseMazeConfig = null;

    /// <summary>
    /// 获取末日回廊配置
    /// </summary>
    /// <returns></returns>
    public static APOCALYPSE_MAZE_CONFIG GetApocalypseMazeConfig()
    {
        // Apocalypse maze table, guarded and cached like the other singletons.
        if (mApocalypseMazeConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mApocalypseMazeConfig = UEGlobal.GetDataMan().GetData(APOCALYPSEMAZE_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as APOCALYPSE_MAZE_CONFIG;
        }
        return mApocalypseMazeConfig;
    }

    /// <summary>
    /// 末日回廊的秘籍配置表
    /// </summary>
    /// <param name="tid"></param>
    /// <returns></returns>
    public static APOCALYPSE_MYSTIC_CONFIG GetApocalypseMysticConfig(uint tid)
    {
        // Mystic table by id, uncached. It requires both the cast and DT_APOCALYPSE_MYSTIC_CONFIG
        // to match.
        if (tid == 0)
            return null;
        DATA_TYPE dataType;
        APOCALYPSE_MYSTIC_CONFIG config = UEGlobal.GetGame().DataMan.GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as APOCALYPSE_MYSTIC_CONFIG;
        if (config != null && dataType == DATA_TYPE.DT_APOCALYPSE_MYSTIC_CONFIG)
            return config;
        else
            return null;
    }

    /// <summary>
    /// 末日回廊的地图配置ID
    /// </summary>
    public const uint APOCALYPSEMAZE_EPOCH_CONFIG_TID = 18281;
    private static APOCALYPSE_EPOCH_CONFIG mApocalypseMazeEpochConfig = null;

    /// <summary>
    /// 获取末日回廊地图的配置
    /// </summary>
    /// <returns></returns>
    public static APOCALYPSE_EPOCH_CONFIG GetApocalypseEpochConfig()
    {
        // Apocalypse epoch table from APOCALYPSEMAZE_EPOCH_CONFIG_TID, held in its own field apart
        // from the maze table.
        if (mApocalypseMazeEpochConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mApocalypseMazeEpochConfig = UEGlobal.GetDataMan().GetData(APOCALYPSEMAZE_EPOCH_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as APOCALYPSE_EPOCH_CONFIG;
        }
        return mApocalypseMazeEpochConfig;
    }

    /// <summary>
    /// 获取末日回廊怪物ICON配置表
    /// </summary>
    public static APOCALYPSE_MONSTER_CONFIG GetApocalypseMonstConfig(uint tid)
    {
        if (tid == 0)
            return null;

        DATA_TYPE data_type;
        APOCALYPSE_MONSTER_CONFIG config = UEGlobal.GetGame().DataMan.GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out data_type) as APOCALYPSE_MONSTER_CONFIG;
        // Only the reported type is tested here. If it matches but the cast failed, config is
        // already null, so the result is null either way.
        if (data_type == DATA_TYPE.DT_APOCALYPSE_MONSTER_CONFIG)
            return config;
        else
            return null;
    }

    #endregion 末日回廊


    #region 格子乱斗
    private static LATTICE_GENERAL_CONFIG mLatticeGeneralConfig;
    public const uint LATTICE_GENERAL_CONFIG_TID = 14110;
    /// <summary>
    /// Lattice general table by LATTICE_GENERAL_CONFIG_TID, cached once loaded.
    /// </summary>
    public static LATTICE_GENERAL_CONFIG GetLatticeGeneralConfig()
    {
        if (mLatticeGeneralConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mLatticeGeneralConfig = UEGlobal.GetDataMan().GetData(LATTICE_GENERAL_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as LATTICE_GENERAL_CONFIG;
        }
        return mLatticeGeneralConfig;
    }

    private static LATTICE_COLOR_CONFIG mLatticeColorConfig;
    public const uint LATTICE_COLOR_CONFIG_TID = 14111;
    /// <summary>
    /// Lattice color table, cached separately from the general table.
    /// </summary>
    public static LATTICE_COLOR_CONFIG GetLatticeColorConfig()
    {
        if (mLatticeColorConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mLatticeColorConfig = UEGlobal.GetDataMan().GetData(LATTICE_COLOR_CONFIG_TID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as LATTICE_COLOR_CONFIG;
        }
        return mLatticeColorConfig;
    }
    #endregion

    /// <summary>
    /// 根据被动ID获得符文属性
    /// </summary>
    /// <param name="AddOnID"></param>
    /// <returns></returns>
    public static PROPERTY_ADDON GetPropertyConfigByAddOnID(uint AddOnID)
    {
        // Works in two steps: the add-on id names an ADDON_PACKAGE_CONFIG in the config space, and
        // its first property id is then resolved in the ADDON space.
        ADDON_PACKAGE_CONFIG add_on_pack = null;
        PROPERTY_ADDON property_add_on = null;
        if (UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            add_on_pack = UEGlobal.GetDataMan().GetData(AddOnID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as ADDON_PACKAGE_CONFIG;
        }
        if (add_on_pack != null)
        {
            // Only element 0 of id_addon_prop is used, and any further entries are ignored. The
            // int is cast to uint for the lookup.
            int propID = add_on_pack.id_addon_prop[0];
            DATA_TYPE dataType;
            property_add_on = UEGlobal.GetDataMan().GetData((uint)propID, ID_SPACE.ID_SPACE_ADDON, out dataType) as PROPERTY_ADDON;
        }
        return property_add_on;
    }

    /// <summary>
    /// 根据属性ID获得符文属性
    /// </summary>
    /// <param name="propID"></param>
    /// <returns></returns>
    public static PROPERTY_ADDON GetPropertyConfigByPropID(uint propID)
    {
        // Resolves a property id directly in the ADDON space, skipping the package step of
        // GetPropertyConfigByAddOnID.
        PROPERTY_ADDON property_add_on = null;
        if (UEGlobal.GetDataMan() != null)
		{
            DATA_TYPE dataType;
            property_add_on = UEGlobal.GetDataMan().GetData(propID, ID_SPACE.ID_SPACE_ADDON, out dataType) as PROPERTY_ADDON;
        }
        return property_add_on;
    }

    /// <summary>
    /// 格子乱斗掷色子物品ID
    /// </summary>
    public const uint MERGE_EQUIP_CONFIG = 15180;
    private static MERGE_EQUIP_CONFIG mMergeEquipConfig = null;
    /// <summary>
    /// 获取格子乱斗掷色子物品ID的配置
    /// </summary>
    /// <returns></returns>
    public static MERGE_EQUIP_CONFIG GetMergeEquipConfig()
    {
        // Reads the id through the qualified constant UEDataUtil.MERGE_EQUIP_CONFIG, which shares
        // its name with the MERGE_EQUIP_CONFIG type.
        if (mMergeEquipConfig == null)
        {
            DATA_TYPE dataType;
            mMergeEquipConfig = UEGlobal.GetDataMan().GetData(UEDataUtil.MERGE_EQUIP_CONFIG, ID_SPACE.ID_SPACE_CONFIG, out dataType) as MERGE_EQUIP_CONFIG;
        }
        return mMergeEquipConfig;
    }

	#region "Promotion系统"
    /// <summary>
    /// 升品奖励配置表
    /// </summary>
    public const uint PROMOTION_AWARD_CONFIG_ID = 7228;
    private static PROMOTION_AWARD_CONFIG mPromotionAwardConfig;
    public static PROMOTION_AWARD_CONFIG GetPromotionAwardConfig()
    {
        // Promotion award table from PROMOTION_AWARD_CONFIG_ID, cached after first load.
        if (mPromotionAwardConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mPromotionAwardConfig = UEGlobal.GetDataMan().GetData(PROMOTION_AWARD_CONFIG_ID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as PROMOTION_AWARD_CONFIG;
        }
        return mPromotionAwardConfig;
    }
	#endregion

	#region "结婚"
	/// <summary>
    /// 结婚配置表
    /// </summary>
    public const uint MARRY_CONFIG_ID = 8157;
    private static MARRIED_CONFIG mMarryConfig;

    public static MARRIED_CONFIG GetMarryConfig()
    {
        // Marriage table from MARRY_CONFIG_ID, kept in mMarryConfig once the cast succeeds.
        if (mMarryConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mMarryConfig = UEGlobal.GetDataMan().GetData(MARRY_CONFIG_ID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as MARRIED_CONFIG;
        }
        return mMarryConfig;
    }
	#endregion

	#region "声望"
    public const uint REPUTATION_CONFIG_ID = 2584;
    private static REPUTATION_CONFIG mReputationConfig;

    public static REPUTATION_CONFIG GetReputationConfig()
    {
        // Reputation table, guarded against a missing data manager and cached once loaded.
        if (mReputationConfig == null && UEGlobal.GetDataMan() != null)
        {
            DATA_TYPE dataType;
            mReputationConfig = UEGlobal.GetDataMan().GetData(REPUTATION_CONFIG_ID, ID_SPACE.ID_SPACE_CONFIG, out dataType) as REPUTATION_CONFIG;
        }
        return mReputationConfig;
    }

    #endregion

	#region "2.5部队奋斗"

	#region "军衔"
	 /// <summary>
	/// 军衔勋章配置 - 基础表
	/// </summary>
	/// <param name="tid"></param>
	/// <returns></returns>
	public static MILITARY_MEDAL_ESSENCE GetMilitaryMedalEssence(uint tid)
	{
		// Medal essence by id from the ESSENCE space via GetGame().DataMan, checked as
		// DT_MILITARY_MEDAL_ESSENCE.
		if (tid == 0)
			return null;

		DATA_TYPE dataType;
		MILITARY_MEDAL_ESSENCE essence = UEGlobal.GetGame().DataMan.GetData(tid, ID_SPACE.ID_SPACE_ESSENCE, out dataType) as MILITARY_MEDAL_ESSENCE;
		if (essence != null && dataType == DATA_TYPE.DT_MILITARY_MEDAL_ESSENCE)
			return essence;
		else
			return null;
	}
    /// <summary>
    /// 获取军衔配置
    /// </summary>
    /// <param name="tid"></param>
    /// <returns></returns>
    public static MILITARY_TITLE_CONFIG GetMilitaryTitleConfig(uint tid)
    {
        // Military title records come from the config space. The variable is named essence, but it
        // holds a MILITARY_TITLE_CONFIG.
        if (tid == 0)
            return null;

        DATA_TYPE dataType;
        MILITARY_TITLE_CONFIG essence = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as MILITARY_TITLE_CONFIG;
        if (essence != null && dataType == DATA_TYPE.DT_MILITARY_TITLE_CONFIG)
            return essence;
        else
            return null;
    }
    /// <summary>
    /// 获取军衔升级配置
    /// </summary>
    /// <param name="tid"></param>
    /// <returns></returns>
    public static MILITARY_MEDAL_UPGRADE_CONFIG GetMilitaryUpgradeConfig(uint tid)
    {
        // Medal upgrade table by id; zero, a failed cast or a wrong DATA_TYPE each give null.
        if (tid == 0)
            return null;

        DATA_TYPE dataType;
        MILITARY_MEDAL_UPGRADE_CONFIG config = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as MILITARY_MEDAL_UPGRADE_CONFIG;
        if (config != null && dataType == DATA_TYPE.DT_MILITARY_MEDAL_UPGRADE_CONFIG)
            return config;
        else
            return null;
    }
    /// <summary>
    /// 获取军衔分解配置
    /// </summary>
    /// <param name="tid"></param>
    /// <returns></returns>
    public static MILITARY_MEDAL_DECOMPOSE_CONFIG GetMilitaryDecomposeConfig(uint tid)
    {
        // Medal decompose table by id, same checks as the upgrade lookup.
        if (tid == 0)
            return null;

        DATA_TYPE dataType;
        MILITARY_MEDAL_DECOMPOSE_CONFIG config = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as MILITARY_MEDAL_DECOMPOSE_CONFIG;
        if (config != null && dataType == DATA_TYPE.DT_MILITARY_MEDAL_DECOMPOSE_CONFIG)
            return config;
        else
            return null;
    }
	#endregion
	
	#region "储物柜"
    /// <summary>
    /// Add-on storage table by id, accepted only as DT_ADDON_STORAGE_CONFIG.
    /// </summary>
    public static ADDON_STORAGE_CONFIG GetAddonStorageConfig(uint tid)
    {
        if (tid == 0)
            return null;

        DATA_TYPE dataType;
        ADDON_STORAGE_CONFIG config = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as ADDON_STORAGE_CONFIG;
        if (config != null && dataType == DATA_TYPE.DT_ADDON_STORAGE_CONFIG)
            return config;
        else
            return null;
    }
	#endregion

	#endregion

    #region 道具使用需要其它物品的规则
    public static TASKDICE_ESSENCE GetQuickUseItemConfig(uint tid)
    {
        // tid is unsigned, so tid <= 0 only catches 0. It is the same guard as the other per-id
        // lookups.
        if (tid <= 0)
        {
            return null;
        }
        DATA_TYPE dataType;
        // The record must be a TASKDICE_ESSENCE reported as DT_TASKDICE_ESSENCE to be returned.
        TASKDICE_ESSENCE essence = UEGlobal.GetGame().DataMan.GetData(tid, ID_SPACE.ID_SPACE_ESSENCE, out dataType) as TASKDICE_ESSENCE;
        if (essence != null && dataType == DATA_TYPE.DT_TASKDICE_ESSENCE)
        {
            return essence;
        }
        return null;
    }
    #endregion
    #region 侍从装备

    public static SERVANT_EQUIP_ESSENCE GetServantEquipEssence(uint tid)
	{
		// Servant equipment essence from the ESSENCE space, uncached.
		if(tid == 0)
			return null;
		 DATA_TYPE dataType;
		SERVANT_EQUIP_ESSENCE essence = UEGlobal.GetGame().DataMan.GetData(tid,ID_SPACE.ID_SPACE_ESSENCE,out dataType) as SERVANT_EQUIP_ESSENCE;
		if(essence != null && dataType == DATA_TYPE.DT_SERVANT_EQUIP_ESSENCE)
			return essence;
		else
			return null;
	}

	//侍从 装备强化表
	public static SERVANT_EQUIP_UPGRADE_CONFIG GetServantEquipUpgradeConfig(uint tid)
	{
		// Servant equipment upgrade table by id, with the usual zero, cast and type checks.
		if (tid == 0) 
			return null;

		DATA_TYPE dataType;
		SERVANT_EQUIP_UPGRADE_CONFIG config = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as SERVANT_EQUIP_UPGRADE_CONFIG;
		if (config != null && dataType == DATA_TYPE.DT_SERVANT_EQUIP_UPGRADE_CONFIG)
			return config;
		else
			return null;
	}
	
	//侍从 装备强化表 (祝福强化表)
	public static SERVANT_EQUIP_UPGRADE_BLESS_CONFIG GetServantEquipUpgradeBlessConfig(uint tid)
	{
		// Bless upgrade table is a separate type and DATA_TYPE from the plain upgrade table, so
		// each id must point to the matching kind.
		if (tid == 0) 
			return null;
		
		DATA_TYPE dataType;
		SERVANT_EQUIP_UPGRADE_BLESS_CONFIG config = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as SERVANT_EQUIP_UPGRADE_BLESS_CONFIG;
		if (config != null && dataType == DATA_TYPE.DT_SERVANT_EQUIP_UPGRADE_BLESS_CONFIG)
			return config;
		else
			return null;
	}

	///侍从装备 套装表
	public static SERVANT_EQUIP_SUIT_CONFIG GetServantEquipSuitConfig(uint tid)
	{
		// Servant equipment suit table by id.
		if (tid == 0) 
			return null;
		
		DATA_TYPE dataType;
		SERVANT_EQUIP_SUIT_CONFIG config = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as SERVANT_EQUIP_SUIT_CONFIG;
		if (config != null && dataType == DATA_TYPE.DT_SERVANT_EQUIP_SUIT_CONFIG)
			return config;
		else
			return null;
	}


	///侍从装备 分解表
	public static SERVANT_EQUIP_DECOMPOSE_CONFIG GetServantEquipDecomposeConfig(uint tid)
	{
		// Servant equipment decompose table by id.
		if (tid == 0) 
			return null;
		
		DATA_TYPE dataType;
		SERVANT_EQUIP_DECOMPOSE_CONFIG config = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as SERVANT_EQUIP_DECOMPOSE_CONFIG;
		if (config != null && dataType == DATA_TYPE.DT_SERVANT_EQUIP_DECOMPOSE_CONFIG)
			return config;
		else
			return null;
	}
	#endregion
    #region 培养系统

    /// <summary>
    /// Cultivate storage-open table; each of the four cultivate lookups below checks its own
    /// DATA_TYPE.
    /// </summary>
    public static COMMON_CULTIVATE_STORAGE_OPEN_CONFIG GetCommonCultivateStorageOpenConfig(uint tid)
	{
		if (tid == 0) 
			return null;
		
		DATA_TYPE dataType;
		COMMON_CULTIVATE_STORAGE_OPEN_CONFIG config = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as COMMON_CULTIVATE_STORAGE_OPEN_CONFIG;
		if (config != null && dataType == DATA_TYPE.DT_COMMON_CULTIVATE_STORAGE_OPEN_CONFIG)
			return config;
		else
			return null;
	}
	

	
	/// <summary>
	/// Cultivate storage table by id, uncached.
	/// </summary>
	public static COMMON_CULTIVATE_STORAGE_CONFIG GetCommonCultivateStorageConfig(uint tid)
	{
		if (tid == 0) 
			return null;
		
		DATA_TYPE dataType;
		COMMON_CULTIVATE_STORAGE_CONFIG config = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as COMMON_CULTIVATE_STORAGE_CONFIG;
		if (config != null && dataType == DATA_TYPE.DT_COMMON_CULTIVATE_STORAGE_CONFIG)
			return config;
		else
			return null;
    }
    

     /// <summary>
     /// Cultivate package table by id, uncached.
     /// </summary>
     public static COMMON_CULTIVATE_PACKAGE_CONFIG GetCommonCultivatePackageConfig(uint tid)
    {
        if (tid == 0)
            return null;

        DATA_TYPE dataType;
        COMMON_CULTIVATE_PACKAGE_CONFIG config = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as COMMON_CULTIVATE_PACKAGE_CONFIG;
        if (config != null && dataType == DATA_TYPE.DT_COMMON_CULTIVATE_PACKAGE_CONFIG)
            return config;
        else
            return null;
    }
	


    /// <summary>
    /// Cultivate stage table by id, uncached.
    /// </summary>
    public static COMMON_CULTIVATE_STAGE_CONFIG GetCommonCultivateStageConfig(uint tid)
    {
        if (tid == 0)
            return null;

        DATA_TYPE dataType;
        COMMON_CULTIVATE_STAGE_CONFIG config = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as COMMON_CULTIVATE_STAGE_CONFIG;
        if (config != null && dataType == DATA_TYPE.DT_COMMON_CULTIVATE_STAGE_CONFIG)
            return config;
        else
            return null;
    }
    
    #endregion 培养系统

    /// <summary>
    /// 道具信息缓存，按Tid保存已创建的道具
    /// </summary>
    public class IvtrCache
    {
        /// <summary>
        /// Upper bound on cached entries. Once it is reached, new items are still built and
        /// returned but not stored, so each later request for an uncached id builds a fresh item.
        /// </summary>
        public const int MAX_SIZE = 10000;
        /// <summary>
        /// Maps template id to the item built for it. Nothing in this class removes entries.
        /// </summary>
        private Dictionary<uint, UEIvtrItem> itemDic;

        public IvtrCache()
        {
            itemDic = new Dictionary<uint, UEIvtrItem>();
        }

        /// <summary>
        /// Returns the cached item if there is one; otherwise it builds, loads and maybe stores a
        /// new one. A null from CreateItem is not cached, so that id is tried again on every call.
        /// </summary>
        public UEIvtrItem GetItemInfo(uint tid)
        {
            if (tid <= 0)
                return null;

            UEIvtrItem item;
            if (itemDic.TryGetValue(tid, out item))
                return item;

            // The item is created from the template id alone, with fixed values for the other
            // arguments, so cached entries describe the template rather than a specific owned
            // item.
            item = UEIvtrItem.CreateItem(tid, 0, 1, null);
            if (item != null)
            {
                // Local detail data is loaded before the item is cached or returned, so every
                // cached entry has gone through GetDetailDataFromLocal.
                item.GetDetailDataFromLocal();
                // TryGetValue above already ruled out this tid, so within this call Add cannot
                // meet a duplicate key.
                if (itemDic.Count < MAX_SIZE)
                    itemDic.Add(tid, item);
            }
            return item;
        }
    }
}
