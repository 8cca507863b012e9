/*
 * Military medal item. The constructor reads the medal essence and fills the static data: type,
 * base prop pack, random prop count, upgrade and decompose config IDs, and max level. SetItemInfo
 * parses detail bytes into a UEIvtrMedalDynaData holding the reinforce level and six addon pack
 * IDs. CalMedalDynaProp then rebuilds both prop lists from their packs and multiplies the values
 * by one plus the upgrade config's addon_prop_add entry for that level. The next-level previews,
 * power and meritorious lookups index the same config arrays with level minus one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using UEngineTask;

public class UEIvtrMedal : UEIvtrItem
{
    /// <summary>
    /// Template data. When the lookup fails it stays null, and the dependent methods return empty
    /// or zero results.
    /// </summary>
    public MILITARY_MEDAL_ESSENCE DBEssence = null;
    /// <summary>
    /// Per-instance data from the server, null until SetItemInfo gets non-empty bytes.
    /// </summary>
    public UEIvtrMedalDynaData DynaData = null;

    public int medalType;
    public bool isExperience;
    /// <summary>
    /// Once dynamic data is applied, both lists hold values already scaled for the reinforce level.
    /// </summary>
    public List<AddonProp> BaseAddonProp = new List<AddonProp>();       // 基础属性
    public int addon_prop_num;          //随机属性条数
    public List<AddonProp> AddonPropLst = new List<AddonProp>();        // 随机属性
    public uint upgradeConfigId;        // 升级配置id
    public uint decomposeConfigId;          // 分解配置id
    public int maxLevel;
    /// <summary>
    /// Copied from DynaData.reinforceLv by CalMedalDynaProp. GetPower, GetNextLevel and the level
    /// strings read this copy.
    /// </summary>
    public int reinforceLv; // 当前勋章强化等级

    public UEIvtrMedal(UEIvtrMedal medal):
        base(medal)
    {
        // The essence is shared. DynaData and each AddonProp are cloned, so scaling this medal's
        // props leaves the source medal's objects unchanged.
        DBEssence = medal.DBEssence;
        if (medal.DynaData != null)
        {
            DynaData = medal.DynaData.Clone();
        }

        medalType = medal.medalType;
        isExperience = medal.isExperience;
        if (medal.BaseAddonProp != null)
        {
            // The field initializers have already created empty lists, so the clones are appended
            // to fresh lists.
            for (int i = 0; i < medal.BaseAddonProp.Count; i++)
            {
                BaseAddonProp.Add(medal.BaseAddonProp[i].Clone());
            }
        }
        addon_prop_num = medal.addon_prop_num;
        if (medal.AddonPropLst != null)
        {
            for (int i = 0; i < medal.AddonPropLst.Count; i++)
            {
                AddonPropLst.Add(medal.AddonPropLst[i].Clone());
            }

        }
        upgradeConfigId = medal.upgradeConfigId;
        decomposeConfigId = medal.decomposeConfigId;
        maxLevel = medal.maxLevel;
        reinforceLv = medal.reinforceLv;
    }

    public UEIvtrMedal(uint tid, uint expire):
        base(tid, expire)
    {
        ClassID = IVTR_ITEMCLASS.ICID_MILITARY_MEDAL;
        DBEssence = UEDataUtil.GetMilitaryMedalEssence(tid);
        if (DBEssence != null)
        {
            InitItemCommonData(DBEssence.item_prop);
            Name = DBEssence.name;
            CalMedalProp();
        }
    }

    // 克隆
    public override UEIvtrItem Clone()
    {
        return new UEIvtrMedal(this);
    }

    public override bool SetItemInfo(byte[] info)
    {
        base.SetItemInfo(info);

        // Returns when info is null or empty, leaving earlier dynamic data and props as they were.
        if (!DetailDataReady)
        {
            return false;
        }
        // Reads a 32-bit reinforce level followed by six 32-bit pack IDs; shorter input makes
        // BinaryReader throw EndOfStreamException.
        using (MemoryStream stream = new MemoryStream(info))
        {
            using (BinaryReader reader = new BinaryReader(stream))
            {
                DynaData = new UEIvtrMedalDynaData();
                DynaData.SetItemInfo(reader);
                reader.Close();
            }
            stream.Close();
        }

        CalMedalDynaProp();

        return true;
    }

    // 计算勋章属性
    private void CalMedalProp()
    {
        if (DBEssence == null)
        {
            return;
        }

        medalType = DBEssence.item_type;

        isExperience = DBEssence.is_experience;

        // These base props are unscaled; they are fetched and scaled again once dynamic data
        // arrives.
        BaseAddonProp = UEPropUtil.GetAddonPropsByAddonPackID(DBEssence.base_prop_id);

        addon_prop_num = DBEssence.prop_num;

        upgradeConfigId = DBEssence.upgrade_config_id;

        decomposeConfigId = DBEssence.decompose_config_id;

        maxLevel = DBEssence.max_level;
    }

    // 计算强化成动态属性
    private void CalMedalDynaProp()
    {
        if (DynaData == null)
        {
            return;
        }

        // Rebuilt on every call: the random props are cleared and the base props fetched again
        // from the pack, instead of rescaling the lists already held.
        AddonPropLst.Clear();

        BaseAddonProp = UEPropUtil.GetAddonPropsByAddonPackID(DBEssence.base_prop_id);

        List<AddonProp> curProps = new List<AddonProp>();
        // Each of the six pack IDs adds its props in array order.
        for (int i = 0; i < DynaData.addon_props.Length; i++)
        {
            curProps = UEPropUtil.GetAddonPropsByAddonPackID(DynaData.addon_props[i]);
            AddonPropLst.AddRange(curProps);
        }

        reinforceLv = DynaData.reinforceLv;
        // Levels outside 1 to maxLevel leave the props unscaled, though reinforceLv still records
        // the value.
        if (DynaData.reinforceLv <= 0 || DynaData.reinforceLv > maxLevel)
        {
            return;
        }

        AmendAllPropValueByLevel(DynaData.reinforceLv);
    }


    // 修正属性值
    private void AmendAllPropValueByLevel(int level)
    {
        AmendPropValueByLevel(BaseAddonProp, level);
        AmendPropValueByLevel(AddonPropLst, level);
    }

    private void AmendPropValueByLevel(List<AddonProp> addonProp, int level)
    {
        if (DBEssence == null || addonProp == null || DynaData == null)
        {
            return;
        }

        MILITARY_MEDAL_UPGRADE_CONFIG UpgradeConfig = GetUpgradeConfig(DBEssence.upgrade_config_id);

        if (UpgradeConfig == null)
        {
            return;
        }

        // The level indexes addon_prop_add at level - 1, so it must run from 1 to the array
        // length.
        if (level <= 0 || level > UpgradeConfig.addon_prop_add.Length)
        {
            return;
        }

        for (int i = 0; i < addonProp.Count; i++)
        {
            if (addonProp[i].isInt)
            {
                // The multiplier is one plus the configured bonus: intValue 100 with
                // addon_prop_add[2] = 0.5 at level 3 becomes FloatToInt(150, 0).
                addonProp[i].intValue = BelraVex.UEMathUtil.FloatToInt(addonProp[i].intValue * (UpgradeConfig.addon_prop_add[level - 1] + 1), 0);
            }
            else
            {
                addonProp[i].floatValue = addonProp[i].floatValue * (UpgradeConfig.addon_prop_add[level - 1] + 1);
            }
        }
    }

    /// <summary>
    /// 当前分解界面的功勋信息
    /// </summary>
    /// <returns></returns>
    public int GetCurrentDecomposeMeritorious()
    {
        // Gives decompose_meritorious[reinforceLv - 1], or 0 when data is missing or the level is
        // outside 1 to max_level or past the array.
        MILITARY_MEDAL_DECOMPOSE_CONFIG dConfig = GetCurrentDecomposeConfig();
        if (dConfig == null|| DBEssence == null || DynaData == null)
        {
            return 0;
        }

        if (DynaData.reinforceLv <= 0 || DynaData.reinforceLv > DBEssence.max_level)
        {
            return 0;
        }

        if (DynaData.reinforceLv > dConfig.decompose_meritorious.Length)
        {
            return 0;
        }
        return dConfig.decompose_meritorious[DynaData.reinforceLv - 1];
    }

    /// <summary>
    /// 当前升级界面的功勋信息
    /// </summary>
    /// <returns></returns>
    public int GetCurrentUpgradeMeritorious()
    {
        // Same lookup against need_meritorious in the upgrade config; level 2 reads index 1.
        MILITARY_MEDAL_UPGRADE_CONFIG uConfig = GetCurrentUpgradeConfig();
        if (uConfig == null || DBEssence == null || DynaData == null)
        {
            return 0;
        }

        if (DynaData.reinforceLv == 0 || DynaData.reinforceLv > DBEssence.max_level)
        {
            return 0;
        }

        if (DynaData.reinforceLv > uConfig.need_meritorious.Length)
        {
            return 0;
        }
        return uConfig.need_meritorious[DynaData.reinforceLv - 1];
    }

    public MILITARY_MEDAL_UPGRADE_CONFIG GetCurrentUpgradeConfig()
    {
        if (DBEssence == null)
        {
            return null;
        }

        return GetUpgradeConfig(DBEssence.upgrade_config_id);
    }

    public MILITARY_MEDAL_DECOMPOSE_CONFIG GetCurrentDecomposeConfig()
    {
        if (DBEssence == null)
        {
            return null;
        }

        return GetDecomposeConfig(DBEssence.decompose_config_id);
    }

    // 获取勋章洗炼属性
    public List<AddonProp> GetAllStorageAddonProps()
    {
        if (DBEssence == null)
        {
            return new List<AddonProp>();
        }

        // Joins the props of each storage ID in prop_config_id in order, skipping IDs that return
        // null.
        List<AddonProp> result = new List<AddonProp>();
        List<AddonProp> addonProps = new List<AddonProp>();
        for (int i = 0; i < DBEssence.prop_config_id.Length; i++)
        {
            addonProps.Clear();
            addonProps = UEPropUtil.GetAddonPropsByStorageID(DBEssence.prop_config_id[i]);

            if (addonProps != null)
            {
                result.AddRange(addonProps);

            }
        }

        return result;
    }

    // 获取勋章战斗力
    public int GetPower()
    {
        int power = 0;
        if (DBEssence == null)
        {
            return power;
        }

        if (DynaData == null)
        {
            return power;
        }

        // Power comes from the base pack plus the six random packs, scaled by the same
        // one-plus-bonus factor as the props: 200 with a bonus of 0.25 gives 250.
        List<uint> addonpackList = new List<uint>();
        addonpackList.Add(DBEssence.base_prop_id);
        for (int i = 0; i < DynaData.addon_props.Length; i++)
        {
            addonpackList.Add(DynaData.addon_props[i]);
        }

        power = UEPropUtil.GetFightPowerByAddonPackIDs(addonpackList);

        MILITARY_MEDAL_UPGRADE_CONFIG uConfig = GetCurrentUpgradeConfig();
        if (uConfig != null && reinforceLv > 0 && reinforceLv <= uConfig.addon_prop_add.Length)
        {
            // The int cast truncates toward zero.
            power = (int)(power * (uConfig.addon_prop_add[reinforceLv - 1] + 1));
        }

        return power;
    }

    public string GetLevelStr()
    {
        return UEGlobal.GetString("LEVEL") + reinforceLv;
    }

    public int GetNextLevel()
    {
        // At max level it keeps the current level, so GetNextLevelStr never shows a level past the
        // maximum.
        if (IsMaxLevel())
        {
            return reinforceLv;
        }
        return reinforceLv + 1;
    }

    public string GetNextLevelStr()
    {
        return UEGlobal.GetString("LEVEL") + GetNextLevel();
    }

    public bool CanUpgrade()
    {
        return !IsMaxLevel();
    }

    public bool IsMaxLevel()
    {
        if (DynaData == null || DBEssence == null)
        {
            return true;
        }

        // Missing data, or a level of 0 or less, counts as max level. That makes CanUpgrade false
        // and the next-level previews empty.
        if (DynaData.reinforceLv <= 0 || DynaData.reinforceLv >= DBEssence.max_level)
        {
            return true;
        }
        return false;
    }

    public List<AddonProp> GetNextLevelBaseAddonProp()
    {
        if (DBEssence == null || DynaData == null)
        {
            return new List<AddonProp>();
        }

        if (IsMaxLevel())
        {
            return new List<AddonProp>();
        }

        // Scales a newly fetched base list for reinforceLv + 1 rather than the held lists, giving
        // a preview of the upgrade.
        List<AddonProp> nextAddonProp = UEPropUtil.GetAddonPropsByAddonPackID(DBEssence.base_prop_id);
        AmendPropValueByLevel(nextAddonProp, DynaData.reinforceLv + 1);

        return nextAddonProp;
    }

    public List<AddonProp> GetNextLevelAddonPropList()
    {
        if (DBEssence == null || DynaData == null)
        {
            return new List<AddonProp>();
        }

        if (IsMaxLevel())
        {
            return new List<AddonProp>();
        }

        List<AddonProp> nextAddonProp = new List<AddonProp>();
        nextAddonProp.Clear();

        List<AddonProp> curProps = new List<AddonProp>();
        // Same preview as GetNextLevelBaseAddonProp, built from the six random packs.
        for (int i = 0; i < DynaData.addon_props.Length; i++)
        {
            curProps = UEPropUtil.GetAddonPropsByAddonPackID(DynaData.addon_props[i]);
            nextAddonProp.AddRange(curProps);
        }
        AmendPropValueByLevel(nextAddonProp, DynaData.reinforceLv + 1);

        return nextAddonProp;
    }

    // 改变勋章强化等级
    public void ChangeReinforceLevel(int level)
    {
        // Only levels 1 to maxLevel are accepted. The new level is written into DynaData and every
        // prop is rebuilt and rescaled.
        if (level <= 0 || level > maxLevel)
        {
            return;
        }

        DynaData.reinforceLv = level;
        CalMedalDynaProp();
    }

    // 获取强化等级
    public override int GetReinforceLv()
    {
        return reinforceLv;
    }

    // 获取强化配置
    public static MILITARY_MEDAL_UPGRADE_CONFIG GetUpgradeConfig(uint tid)
    {
        return UEDataUtil.GetMilitaryUpgradeConfig(tid);
    }

    // 获取分解配置
    public static MILITARY_MEDAL_DECOMPOSE_CONFIG GetDecomposeConfig(uint tid)
    {
        return UEDataUtil.GetMilitaryDecomposeConfig(tid);
    }
}


/// <summary>
/// Server-side medal state: a reinforce level and a fixed array of six addon pack IDs, filled by
/// SetItemInfo in that order.
/// </summary>
public class UEIvtrMedalDynaData
{
    public int reinforceLv;               // 强化等级
    public uint[] addon_props = new uint[6];  // 随机属性

    public UEIvtrMedalDynaData()
    {

    }

    public UEIvtrMedalDynaData(UEIvtrMedalDynaData dynaData)
    {
        if (dynaData == null)
        {
            return;
        }

        reinforceLv = dynaData.reinforceLv;
        // Copies element by element into this instance's own array, so clones never share it. A
        // null source leaves level 0 and six zero IDs.
        for (int i = 0; i < addon_props.Length; i++)
        {
            addon_props[i] = dynaData.addon_props[i];
        }
    }

    // 读取数据
    public bool SetItemInfo(BinaryReader info)
    {
        if (info == null)
        {
            return false;
        }

        reinforceLv = info.ReadInt32();

        for (int i = 0; i < addon_props.Length; ++i)
        {
            // Each ID is read as a signed 32-bit value and reinterpreted as uint.
            addon_props[i] = (uint)info.ReadInt32();
        }

        return true;
    }

    // 克隆
    public UEIvtrMedalDynaData Clone()
    {
        return new UEIvtrMedalDynaData(this);
    }
}
