/*
 * Builds a servant equipment item from its static essence record and the reinforcement level sent
 * by the server, and derives its stat lists, descriptions and power from both. The template
 * constructor fills the base servant addons, addon props and suit addons from configuration;
 * SetItemInfo then reads the dynamic data and swaps in level-scaled lists. Scaling multiplies each
 * base value by one plus the upgrade config's bonus for that level. The next-level queries reuse
 * the same scaling, and the config getters look records up by the ids stored at construction.
 */
using BelraVex;
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class UEIvtrServantEquip : UEIvtrItem
{
    public SERVANT_EQUIP_ESSENCE DBEssence;
    public UEIvtrServantEquipDynaData DynaData;

    public int EquipMask;//装备遮罩
    public bool IsPiece;//碎片，是否是
    public List<ServantAddon> BaseServantAddons;//一些基本信息(服从度，回路值等等) 
    /// <summary>
    /// Refers to the same list object as BaseServantAddons until a positive reinforce level
    /// replaces it with a scaled copy; AddonProps follows the same rule with BaseAddonProps.
    /// </summary>
    public List<ServantAddon> ServantAddons;//一些基本信息(服从度，回路值等等)，可能是强化过后的
    public uint SuitId;//套装id
    public List<SuitAddon> SuitAddons;//套装加成
    public List<AddonProp> BaseAddonProps;//属性
    public List<AddonProp> AddonProps;//属性，可能是强化过后的
    public uint UpgradeConfigId;//强化方案配置表
    public uint DecomposeConfigId;//分解配置表
    public int MaxLevel;//最大强化级别
    public int ReinforceLv;//强化级别

    /// <summary>
    /// Copy constructor used by Clone. Only DynaData is duplicated; the addon and suit lists are
    /// assigned by reference, so the copy and the source share them, and a change to a list through
    /// one is seen by the other.
    /// </summary>
    public UEIvtrServantEquip(UEIvtrServantEquip servantEquip) : base(servantEquip)
    {
        DBEssence = servantEquip.DBEssence;
        if (servantEquip.DynaData != null)
        {
            DynaData = servantEquip.DynaData.Clone();
        }

        EquipMask = servantEquip.EquipMask;
        IsPiece = servantEquip.IsPiece;
        BaseServantAddons = servantEquip.BaseServantAddons;
        ServantAddons = servantEquip.ServantAddons;
        SuitId = servantEquip.SuitId;
        SuitAddons = servantEquip.SuitAddons;
        BaseAddonProps = servantEquip.BaseAddonProps;
        AddonProps = servantEquip.AddonProps;
        UpgradeConfigId = servantEquip.UpgradeConfigId;
        DecomposeConfigId = servantEquip.DecomposeConfigId;
        MaxLevel = servantEquip.MaxLevel;
        ReinforceLv = servantEquip.ReinforceLv;
    }

    /// <summary>
    /// Looks up the essence by template id; when none exists only the class id is set and every
    /// derived list stays null, which the getters below treat as empty or absent.
    /// </summary>
    public UEIvtrServantEquip(uint tid, uint expire) : base(tid, expire)
    {
        ClassID = IVTR_ITEMCLASS.ICID_SERVANT_EQUIP;

        DBEssence = UEDataUtil.GetServantEquipEssence(tid);
        if (null != DBEssence)
        {
            InitItemCommonData(DBEssence.item_prop);
            Name = DBEssence.name;

            CalServantEquipProp();
        }
    }

    /// <summary>
    /// Returns false without touching DynaData when the base parse leaves the detail data not
    /// ready. Otherwise the dynamic fields are read from the start of the same info buffer and the
    /// current lists are recalculated from the new reinforce level.
    /// </summary>
    public override bool SetItemInfo(byte[] info)
    {
        base.SetItemInfo(info);

        if (!DetailDataReady)
            return false;

        var stream = new System.IO.MemoryStream(info);
        var reader = new System.IO.BinaryReader(stream);

        DynaData = new UEIvtrServantEquipDynaData();
        DynaData.SetItemInfo(reader);

        reader.Close();
        stream.Close();

        CalServantEquipDynaProp();

        return true;
    }

    private void CalServantEquipProp()
    {
        if (DBEssence == null) return;

        EquipMask = DBEssence.equip_mask;
        IsPiece = DBEssence.is_piece;

        // Entries whose value is not positive are dropped, so the list may be shorter than the
        // essence's slot array and its indices do not match essence slots.
        BaseServantAddons = new List<ServantAddon>();
        for (int i = 0; i < DBEssence.servant_addons.Length; i++)
        {
            if (DBEssence.servant_addons[i].value > 0)
            {
                ServantAddon servantAddon = new ServantAddon();
                servantAddon.Type = DBEssence.servant_addons[i].type;
                servantAddon.Value = DBEssence.servant_addons[i].value;
                servantAddon.Power = DBEssence.servant_addons[i].power;
                BaseServantAddons.Add(servantAddon);
            }
        }
        ServantAddons = BaseServantAddons;

        SuitId = DBEssence.suit_id;
        BaseAddonProps = new List<AddonProp>();

        // Package ids of 0 mark unused slots; each positive id expands into all of its addon
        // props, appended in slot order.
        for (int i = 0; i < DBEssence.addon_package_ids.Length; i++)
        {
            if (DBEssence.addon_package_ids[i] > 0)
            {
                var addons = UEPropUtil.GetAddonPropsByAddonPackID(DBEssence.addon_package_ids[i]);
                BaseAddonProps.AddRange(addons);
            }
        }
        AddonProps = BaseAddonProps;

        UpgradeConfigId = DBEssence.upgrade_config_id;
        DecomposeConfigId = DBEssence.decompose_config_id;
        MaxLevel = DBEssence.max_level;

        // Without a suit config SuitAddons stays null rather than empty; the fields above are
        // already set by then.
        SERVANT_EQUIP_SUIT_CONFIG dbSuitConfig = UEDataUtil.GetServantEquipSuitConfig(SuitId);
        if (null == dbSuitConfig)
        {
            return;
        }

        SuitAddons = new List<SuitAddon>();
        // As with base addons, suit entries with a non-positive value are skipped; only suit
        // entries carry a SpecialDescId.
        for (int i = 0; i < dbSuitConfig.suitAddons.Length; i++)
        {
            if (dbSuitConfig.suitAddons[i].value > 0)
            {
                SuitAddon suitAddon = new SuitAddon();
                suitAddon.ActiveNeedNum = dbSuitConfig.suitAddons[i].active_need_num;
                suitAddon.Addon = new ServantAddon();
                suitAddon.Addon.Type = dbSuitConfig.suitAddons[i].type;
                suitAddon.Addon.SpecialDescId = dbSuitConfig.suitAddons[i].special_desc_id;
                suitAddon.Addon.Value = dbSuitConfig.suitAddons[i].value;
                suitAddon.Addon.Power = dbSuitConfig.suitAddons[i].power;
                SuitAddons.Add(suitAddon);
            }
        }
    }

    private void CalServantEquipDynaProp()
    {
        if (DynaData == null) return;

        // ReinforceLv is stored before validation, so an out-of-range level is kept on the item
        // while the lists keep whatever they held before.
        ReinforceLv = DynaData.ReinforceLv;

        if (DynaData.ReinforceLv < 0 || DynaData.ReinforceLv > MaxLevel)
        {
            return;
        }

        // Level 0 restores the unscaled base lists instead of building copies scaled by a factor
        // of 1.
        if (DynaData.ReinforceLv == 0)
        {
            ServantAddons = BaseServantAddons;
            AddonProps = BaseAddonProps;
            return;
        }

        ServantAddons = AmendServantAddonValueByLevel(DynaData.ReinforceLv);
        AddonProps = AmendAddonValueByLevel(DynaData.ReinforceLv);
    }

    public List<ServantAddon> GetNextLevelServantAddon()
    {
        if (null == BaseServantAddons) return null;
        if (DBEssence == null) return null;

        // Returns null at or above the essence's max level, so callers can tell that there is no
        // next level apart from the empty list a failed scaling returns.
        if (ReinforceLv < 0 || ReinforceLv >= DBEssence.max_level)
        {
            return null;
        }
        return AmendServantAddonValueByLevel(ReinforceLv + 1);
    }

    public List<AddonProp> GetNextLevelAddon()
    {
        if (null == BaseAddonProps) return null;
        if (DBEssence == null) return null;

        if (ReinforceLv < 0 || ReinforceLv >= DBEssence.max_level)
        {
            return null;
        }
        return AmendAddonValueByLevel(ReinforceLv + 1);
    }

    /// <summary>
    /// Builds fresh ServantAddon objects scaled for the given level and returns an empty list,
    /// never null, when data or config is missing or the level is out of range. Level n uses
    /// upgrade_infos[n - 1], so the config must hold at least n entries; level 0 uses factor 1.
    /// </summary>
    private List<ServantAddon> AmendServantAddonValueByLevel(int level)
    {
        List<ServantAddon> servantAddonList = new List<ServantAddon>();

        if (BaseServantAddons == null) return servantAddonList;
        if (DBEssence == null) return servantAddonList;

        if (level < 0 || level > DBEssence.max_level)
        {
            return servantAddonList;
        }

        SERVANT_EQUIP_UPGRADE_CONFIG dbUpgradeConfig = UEDataUtil.GetServantEquipUpgradeConfig(DBEssence.upgrade_config_id);
        if (null == dbUpgradeConfig) return servantAddonList;

        if (level > dbUpgradeConfig.upgrade_infos.Length)
        {
            return servantAddonList;
        }

        for (int i = 0; i < BaseServantAddons.Count; i++)
        {
            float upgradeValue = 1;
            if (level > 0)
            {
                // Example: base Value 100 with addon_add 0.2 at this level gives factor 1.2, so
                // 120 is passed to FloatToInt with 0 as its second argument.
                upgradeValue = dbUpgradeConfig.upgrade_infos[level - 1].addon_add + 1;
            }

            ServantAddon addon = new ServantAddon();
            addon.Type = BaseServantAddons[i].Type;
            addon.Value = BelraVex.UEMathUtil.FloatToInt(BaseServantAddons[i].Value * upgradeValue, 0);
            addon.Power = BelraVex.UEMathUtil.FloatToInt(BaseServantAddons[i].Power * upgradeValue, 0);
            servantAddonList.Add(addon);
        }

        return servantAddonList;
    }

    /// <summary>
    /// Same checks and indexing as AmendServantAddonValueByLevel, but reads addon_prop_add and
    /// clones each AddonProp before multiplying, so the base list is left unchanged.
    /// </summary>
    private List<AddonProp> AmendAddonValueByLevel(int level)
    {
        List<AddonProp> addonList = new List<AddonProp>();

        if (BaseAddonProps == null) return addonList;
        if (DBEssence == null) return addonList;

        if (level < 0 || level > DBEssence.max_level)
        {
            return addonList;
        }

        SERVANT_EQUIP_UPGRADE_CONFIG dbUpgradeConfig = UEDataUtil.GetServantEquipUpgradeConfig(DBEssence.upgrade_config_id);
        if (null == dbUpgradeConfig) return addonList;

        if (level > dbUpgradeConfig.upgrade_infos.Length)
        {
            return addonList;
        }

        for (int i = 0; i < BaseAddonProps.Count; i++)
        {
            float upgradeValue = 1;
            if (level > 0)
            {
                upgradeValue = dbUpgradeConfig.upgrade_infos[level - 1].addon_prop_add + 1;
            }

            AddonProp addon = BaseAddonProps[i].Clone();
            addon.Multiply(upgradeValue);

            addonList.Add(addon);
        }

        return addonList;
    }

    /// <summary>
    /// Compares against the MaxLevel copied from the essence at construction.
    /// </summary>
    public bool IsMaxLevel()
    {
        return ReinforceLv >= MaxLevel;
    }

    /// <summary>
    /// Concatenates the descriptions of the current servant addons, then those of the addon props.
    /// </summary>
    public string GetAddonDesc()
    {
        StringBuilder str = new StringBuilder();
        
        str.Append(GetAddonListDesc(ServantAddons));
        str.Append(GetAddonListDesc(AddonProps));

        return str.ToString();
    }

    /// <summary>
    /// At max level both next-level lists are null, and appending a null string adds nothing, so
    /// the result is empty.
    /// </summary>
    public string GetNextLevelAddonDesc()
    {
        StringBuilder str = new StringBuilder();

        str.Append(GetAddonListDesc(GetNextLevelServantAddon()));
        str.Append(GetAddonListDesc(GetNextLevelAddon()));

        return str.ToString();
    }

    private string GetAddonListDesc(List<ServantAddon> addons)
    {
        if (addons == null) return null;

        StringBuilder str = new StringBuilder();

        for (int i = 0; i < addons.Count; i++)
        {
            str.Append(addons[i].GetDesc());
            if (i != addons.Count)
                str.AppendLine();
        }

        return str.ToString();
    }

    private string GetAddonListDesc(List<AddonProp> addons)
    {
        if (addons == null) return null;

        StringBuilder str = new StringBuilder();

        for (int i = 0; i < addons.Count; i++)
        {
            str.Append(addons[i].GetDesc());
            if (i != addons.Count)
                str.AppendLine();
        }

        return str.ToString();
    }

    /// <summary>
    /// At max level reports the current power instead of zero; otherwise sums the power of the
    /// next-level scaled lists.
    /// </summary>
    public int GetNextLevelPower()
    {
        if (IsMaxLevel())
        {
            return GetPower();
        }
        else
        {
            List<ServantAddon> addon1 = GetNextLevelServantAddon();
            List<AddonProp> addon2 = GetNextLevelAddon();

            return GetPower(addon1) + GetPower(addon2);
        }
    }

    public int GetPower()
    {
        return GetPower(ServantAddons) + GetPower(AddonProps);
    }

    /// <summary>
    /// Null lists and null entries contribute 0.
    /// </summary>
    public int GetPower(List<ServantAddon> addons)
    {
        if (null == addons) return 0;

        int power = 0;
        for (int i = 0; i < addons.Count; i++)
        {
            if(addons[i] != null)
                power += addons[i].Power;
        }

        return power;
    }

    public int GetPower(List<AddonProp> addons)
    {
        if (null == addons) return 0;

        int power = 0;
        for (int i = 0; i < addons.Count; i++)
        {
            if (addons[i] != null)
                power += addons[i].GetPower();
        }
        return power;
    }

    public override UEIvtrItem Clone()
    {
        return new UEIvtrServantEquip(this);
    }

    /// <summary>
    /// Both outputs are zeroed first so every early return reports no pieces. The piece count is
    /// indexed by reinforce level, e.g. ReinforceLv 2 reads decompose_item_nums[2].
    /// </summary>
    public void GetCurrentDecomposePieces(ref uint itemId, ref int num)
    {
        itemId = 0;
        num = 0;

        SERVANT_EQUIP_DECOMPOSE_CONFIG dbConfig = GetDecomposeConfig();
        if (dbConfig == null) return;

        if (ReinforceLv < 0 || ReinforceLv >= dbConfig.decompose_item_nums.Length)
        {
            return;
        }

        itemId = dbConfig.decompose_item_id;
        num = dbConfig.decompose_item_nums[ReinforceLv];

    }

    /// <summary>
    /// Index ReinforceLv holds the step from the current level to the next; at max level there is
    /// no next step, so the last step's entry at ReinforceLv - 1 is returned instead. Example:
    /// MaxLevel 5 and ReinforceLv 5 read upgrade_infos[4]. Returns null when the config is missing
    /// or the index is out of range.
    /// </summary>
    public SERVANT_EQUIP_UPGRADE_CONFIG.UpgradeInfo GetCurUpgradeInfo()
    {
        SERVANT_EQUIP_UPGRADE_CONFIG.UpgradeInfo upgradeInfo = null;
        SERVANT_EQUIP_UPGRADE_CONFIG dbUpgradeConfig = GetUpgradeConfig();
        if (null != dbUpgradeConfig)
        {
            int level = ReinforceLv;
            if (IsMaxLevel())
            {
                level = ReinforceLv - 1;
            }
            if (level >= 0 && level < dbUpgradeConfig.upgrade_infos.Length)
            {
                upgradeInfo = dbUpgradeConfig.upgrade_infos[level];
            }
        }

        return upgradeInfo;
    }

    public SERVANT_EQUIP_UPGRADE_CONFIG GetUpgradeConfig()
    {
        return UEDataUtil.GetServantEquipUpgradeConfig(UpgradeConfigId);
    }

    /// <summary>
    /// Chains two lookups: the upgrade config supplies the bless config id.
    /// </summary>
    public SERVANT_EQUIP_UPGRADE_BLESS_CONFIG GetUpgradeBlessConfig()
    {
        SERVANT_EQUIP_UPGRADE_CONFIG dbUpgradeConfig = GetUpgradeConfig();
        if (null != dbUpgradeConfig)
        {
            return UEDataUtil.GetServantEquipUpgradeBlessConfig(dbUpgradeConfig.bless_config_id);
        }

        return null;
    }

    public SERVANT_EQUIP_DECOMPOSE_CONFIG GetDecomposeConfig()
    {
        return UEDataUtil.GetServantEquipDecomposeConfig(DecomposeConfigId);
    }

    public override int GetReinforceLv()
    {
        return ReinforceLv;
    }

    /// <summary>
    /// False at max level or when the current step needs no protect items; true otherwise,
    /// including when no upgrade info could be found.
    /// </summary>
    public bool HaveFailurePenalty()
    {
        SERVANT_EQUIP_UPGRADE_CONFIG.UpgradeInfo upgradeInfo = GetCurUpgradeInfo();

        if (IsMaxLevel())
            return false;

        if (upgradeInfo != null && upgradeInfo.protect_item_num == 0)
            return false;

        return true;
    }

    public class SuitAddon
    {
        public int ActiveNeedNum;
        public ServantAddon Addon;

        public SuitAddon()
        {

        }

        public string GetDesc()
        {
            return Addon.GetDesc();
        }
    }

    public class ServantAddon
    {
        public int Type;
        public int Value;
        public int Power;
        public uint SpecialDescId;

        public ServantAddon()
        {

        }

        /// <summary>
        /// A SpecialDescId above 0 selects a text from DataMan; otherwise the format string comes
        /// from the key SERVANT_ADDON_ plus Type, e.g. Type 3 reads SERVANT_ADDON_3. Value fills
        /// placeholder {0}.
        /// </summary>
        public string GetDesc()
        {
            if (SpecialDescId > 0)
                return string.Format(UEGlobal.GetDataMan().GetTextByID(SpecialDescId), Value);

            return string.Format(UEGlobal.GetString("SERVANT_ADDON_" + Type), Value);
        }

        /// <summary>
        /// Sums Value and Power only when the types match; an addon of a different type is ignored
        /// silently.
        /// </summary>
        public void Add(ServantAddon addon)
        {
            if (Type != addon.Type) return;
            Value += addon.Value;
            Power += addon.Power;
        }

        public ServantAddon Clone()
        {
            ServantAddon clone = new ServantAddon
            {
                Type = Type,
                Value = Value,
                Power = Power,
                SpecialDescId = SpecialDescId
            };

            return clone;
        }
    }
}

public class UEIvtrServantEquipDynaData
{
    public int ReinforceLv;
    public int ContinueFail;

    public UEIvtrServantEquipDynaData()
    {

    }
    public UEIvtrServantEquipDynaData (UEIvtrServantEquipDynaData dynaData)
    {
        if (dynaData == null)
            return;

        ReinforceLv = dynaData.ReinforceLv;
        ContinueFail = dynaData.ContinueFail;
    }

    /// <summary>
    /// Reads ReinforceLv then ContinueFail as little-endian 32-bit ints; BinaryReader throws
    /// EndOfStreamException if fewer than 8 bytes remain.
    /// </summary>
    public bool SetItemInfo(System.IO.BinaryReader info)
    {
        if (info == null) return false;

        ReinforceLv = info.ReadInt32();
        ContinueFail = info.ReadInt32();
        return true;
    }

    public UEIvtrServantEquipDynaData Clone()
    {
        return new UEIvtrServantEquipDynaData(this);
    }
}
