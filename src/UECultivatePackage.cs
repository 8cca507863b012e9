/*
 * Models one cultivation package for the UI. UECultivateInfo is built from a
 * UIDataCommonCultivatePackage and looks up its package config by CultivateId. From that config it
 * derives the stage config, the per-attribute star values, the break attributes and the unlock
 * conditions. Stage and star data arrive through Init, which rebuilds the attributes and caches
 * the resulting CultivateState in StateType; the need-item, need-money and Check methods all read
 * that cached value, so it only changes when the constructor or Init runs.
 * UECultivateUnlockCondition turns each configured task, item or system requirement into a
 * current/required pair and builds its localized description.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>
/// One package's view of cultivation: the static config it was built from, plus the stage, stars
/// and blessing set by Init. Stage numbers are 1-based indexes into the package config's stage id
/// array. Stage 0 means locked.
/// </summary>
public class UECultivateInfo
{
    /// <summary>系统类型</summary>
    public enum VIEWPORTTYPE
    {
        /// <summary>无效</summary>
        INVALID = -1,
        /// <summary>翅膀</summary>
        WING = 0,//翅膀
        /// <summary>坐骑</summary>
        MOUNT,
        /// <summary>弟子</summary>
        SERVANT,
        /// <summary>皮肤</summary>
        SKIN,
        /// <summary>武器</summary>
        WEAPON,
        /// <summary>称号</summary>
        TITLE,
        /// <summary>魂器</summary>
        HORCRUX,
        /// <summary>数量</summary>
        COUNT,
    }

    /// <summary>培养属性</summary>
    public class CultivateAttr
    {
        /// <summary>是否开启</summary>
        public bool IsOpen;
        /// <summary>所需阶级</summary>
        public int OpenStage;
        /// <summary>当前星数</summary>
        public int StarNum;
        /// <summary>当前属性</summary>
        public AddonProp NowAddonProp;
        /// <summary>
        /// Power of NowAddonProp alone; GetPower adds BasePower on top.
        /// </summary>
        public int Power;
        /// <summary>
        /// Star cap copied from the stage config's cultivate_max_times. IsMaxStar compares StarNum
        /// against it.
        /// </summary>
        public int CultivateMaxTimes;
        /// <summary>
        /// The same addon package as NowAddonProp, multiplied by the stage config's base_times
        /// instead of the star-derived count.
        /// </summary>
        public AddonProp BaseAddonProp;
        /// <summary>
        /// Power of BaseAddonProp, filled from it when the attribute is built in GetStageAttr.
        /// </summary>
        public int BasePower;

        /// <summary>
        /// 获取当前星数
        /// </summary>
        /// <returns></returns>
        public int GetStarNum()
        {
            // Holds the raw star count from Init, not the multiplied addon count.
            return StarNum;
        }

        /// <summary>
        /// 获取属性类型
        /// </summary>
        /// <returns></returns>
        public int GetPropType()
        {
            // Prefers the current addon and falls back to the base addon, which come from the same
            // addon package. Returns 0 when neither is set.
            if (NowAddonProp != null)
                return (int)NowAddonProp.type;
            if (BaseAddonProp != null)
                return (int)BaseAddonProp.type;
            return 0;
        }

        /// <summary>
        /// 获取属性类型文本描述
        /// </summary>
        /// <returns></returns>
        public string GetPropTypeDesc()
        {
            // Returns an empty string rather than null when neither addon is set, unlike GetDesc
            // and GetBaseDesc.
            if (NowAddonProp != null)
                return NowAddonProp.GetPropTypeDesc();
            if (BaseAddonProp != null)
                return BaseAddonProp.GetPropTypeDesc();
            return string.Empty;
        }

        /// <summary>
        /// 获取属性值
        /// </summary>
        /// <returns></returns>
        public string GetMaxValueToString()
        {
            // Formats the combined current-plus-base value from GetMaxAddon, not NowAddonProp
            // alone.
            AddonProp a = GetMaxAddon();
            if (a != null)
                return a.GetValueToString();

            return string.Empty;
        }
        /// <summary>
        /// 获取叠加后所有属性
        /// </summary>
        /// <returns></returns>
        public AddonProp GetMaxAddon()
        {
            // Add is applied to the clone of NowAddonProp, so the result is the star-derived value
            // plus the base value. Without a current addon, the stored BaseAddonProp object is
            // returned as is, not cloned.
            AddonProp addonProp = null;
            if (NowAddonProp != null)
            {
                addonProp = NowAddonProp.Clone();
                addonProp.Add(BaseAddonProp);
                return addonProp;
            }
            if (BaseAddonProp != null)
            {
                return BaseAddonProp;
            }
            return null;
        }

        /// <summary>
        /// 获取属性描述
        /// </summary>
        /// <returns></returns>
        public string GetDesc()
        {
            // Null here means no current addon. GetPropTypeDesc returns an empty string in the
            // same situation.
            if (NowAddonProp != null)
                return NowAddonProp.GetDesc();

            return null;
        }

        public string GetBaseDesc()
        {
            if (BaseAddonProp != null)
                return BaseAddonProp.GetDesc();

            return null;
        }

        public int GetPower()
        {
            // Sums the star-derived and base power. For example, Power 120 and BasePower 30 give
            // 150.
            return Power + BasePower;
        }

        public bool IsMaxStar()
        {
            // Uses >= so a star count above the cap still counts as full. GetState relies on this
            // to decide between Upgrade and Break.
            return StarNum >= CultivateMaxTimes;
        }
    }

    /// <summary>
    /// The states under their other name: STATE_TYPE_EMUNLOCK is the last state that cannot be
    /// cultivated (locked).
    /// </summary>
    public static class STATE_TYPE
    {
        /// <summary>
        /// A compile-time alias, so comparing against it is the same as comparing against
        /// CultivateState.Lock.
        /// </summary>
        public const CultivateState STATE_TYPE_EMUNLOCK = CultivateState.Lock;
    }

    /// <summary>培养状态</summary>
    public enum CultivateState
    {
        /// <summary>无状态</summary>
        None,
        /// <summary>锁定</summary>
        Lock,
        /// <summary>提升</summary>
        Upgrade,
        /// <summary>突破</summary>
        Break,
        /// <summary>满级</summary>
        Max,
    }
    /// <summary>激活状态</summary>
    public enum ActiveState
    {
        /// <summary>无状态</summary>
        Invalid = -1,
        /// <summary>不可激活</summary>
        CanNotActive = 0,
        /// <summary>DlgCommonCultivateInfo's name for CanNotActive (not open to activate yet)</summary>
        NoOpen = CanNotActive,
        /// <summary>可激活</summary>
        CanActive,
        /// <summary>已激活</summary>
        Actived,
    }

    /// <summary>父仓库</summary>
    public UECommonCultivate ParentStorage;
    /// <summary>仓库类型</summary>
    public UECommonCultivateDef.CultivateStorageType Storage;
    /// <summary>PackageId</summary>
    public uint CultivateId;
    /// <summary>当前培养的阶级</summary>
    public int CultivateStage;
    /// <summary>当前系统的状态</summary>
    public CultivateState StateType;
    /// <summary>祝福值</summary>
    public short BreakPro;
    public uint BreakTimeStamp;
    /// <summary>开启阶级 小于等于0=不可开启激活</summary>
    public int ActiveStage;

    /// <summary>
    /// Loaded once in the constructor from CultivateId. When it is null, the stage config,
    /// attributes, break attributes and unlock conditions all stay empty or null, and GetState
    /// returns Lock.
    /// </summary>
    COMMON_CULTIVATE_PACKAGE_CONFIG mPackageConfig;
    /// <summary>
    /// Refreshed by SetStage. It is null at stage 0 and for any stage past the end of
    /// cultivate_stage_config_ids.
    /// </summary>
    COMMON_CULTIVATE_STAGE_CONFIG mStageConfig;
    /// <summary>
    /// Rebuilt on every InitCultivateAttr call. The constructor leaves it as an empty list, never
    /// null.
    /// </summary>
    List<CultivateAttr> mCultivateAttrs;
    /// <summary>
    /// Left null when the package config is missing. CheckUnlock treats null the same as no
    /// conditions.
    /// </summary>
    List<UECultivateUnlockCondition> mUnlockCultivateConditions;
    /// <summary>
    /// The UI entry this object was built from. All the id, scale, flag and name getters read from
    /// it and fall back to defaults when it is null.
    /// </summary>
    UIDataCommonCultivatePackage mUIDataCommonCultivatePackage;
    /// <summary>
    /// Built once in the constructor. SetStage only rewrites the Stage field of each entry and
    /// never rebuilds the list.
    /// </summary>
    List<BreakAttribute> mBreakAttributes;

    /// <summary>
    /// Order matters here: CultivateId must be set before GetPackageConfig, and mPackageConfig must
    /// be loaded before InitBreakAttributes and SetStage read it. Stage 0 yields no stage config,
    /// so the star array passed in is never read, the attribute list stays empty and the state
    /// comes out as Lock.
    /// </summary>
    public UECultivateInfo(UIDataCommonCultivatePackage package, UECommonCultivate parent, UECommonCultivateDef.CultivateStorageType storage)
    {
        ParentStorage = parent;
        Storage = storage;
        CultivateId = package.packageId;
        mUIDataCommonCultivatePackage = package;
        mPackageConfig = GetPackageConfig();
        mBreakAttributes = InitBreakAttributes();
        SetStage(0);
        InitCultivateAttr(new short[6]);
        InitCultivateUnlockConditions();
        StateType = GetState();
        if (mPackageConfig != null)
        {
            ActiveStage = mPackageConfig.active_stage;
        }

    }

    /// <summary>
    /// Applies stage, star and blessing data. SetStage must come first, because InitCultivateAttr
    /// needs the new mStageConfig and judges IsOpen against the new CultivateStage. GetState must
    /// come after both, since it reads the rebuilt attribute list.
    /// </summary>
    public void Init(int stage, short blessing, short[] stars)
    {
        SetStage(stage);
        InitCultivateAttr(stars);
        StateType = GetState();
        BreakPro = blessing;
    }

    /// <summary>
    /// Also pushes the stage into every break attribute, so their Stage matches CultivateStage.
    /// </summary>
    void SetStage(int stage)
    {
        CultivateStage = stage;
        mStageConfig = GetStageConfig();
        SetBreakAttributesStage(stage);
    }

    /// <summary>
    /// The list is replaced before the null check, so a stage with no config clears the attributes
    /// from the previous stage. A stars array whose length differs from the stage config's
    /// cultivate_attrs also yields an empty list, via GetStageAttr.
    /// </summary>
    void InitCultivateAttr(short[] stars)
    {
        mCultivateAttrs = new List<CultivateAttr>();
        if (mStageConfig == null)
        {
            return;
        }
        mCultivateAttrs = GetStageAttr(mStageConfig, stars);
    }

    /// <summary>
    /// A zero id in the package config means that kind of requirement is absent. Conditions are
    /// added in task, item, system order, and CheckUnlock requires every one of them.
    /// </summary>
    void InitCultivateUnlockConditions()
    {
        if(mPackageConfig == null)
        {
            return;
        }

        mUnlockCultivateConditions = new List<UECultivateUnlockCondition>();
        if (mPackageConfig.unlock_task_id != 0)
        {
            UECultivateUnlockCondition unlockCultivateCondition = new UECultivateUnlockCondition();
            unlockCultivateCondition.UType = UECultivateUnlockCondition.UnlockConditionType.Task;
            unlockCultivateCondition.TaskId = mPackageConfig.unlock_task_id;
            mUnlockCultivateConditions.Add(unlockCultivateCondition);
        }
        if (mPackageConfig.unlock_item_id != 0)
        {
            UECultivateUnlockCondition unlockCultivateCondition = new UECultivateUnlockCondition();
            unlockCultivateCondition.UType = UECultivateUnlockCondition.UnlockConditionType.Item;
            unlockCultivateCondition.ItemId = mPackageConfig.unlock_item_id;
            unlockCultivateCondition.ItemNum = mPackageConfig.unlock_item_num;
            mUnlockCultivateConditions.Add(unlockCultivateCondition);
        }
        if(mPackageConfig.unlock_system_id != 0)
        {
            UECultivateUnlockCondition unlockCultivateCondition = new UECultivateUnlockCondition();
            unlockCultivateCondition.UType = UECultivateUnlockCondition.UnlockConditionType.System;
            // Raw config numbers are cast straight into the enums. For example, unlock_system_type
            // 1 becomes Title, because INVALID takes 0.
            unlockCultivateCondition.SystemType = (UECultivateUnlockCondition.UnlockSystemType)mPackageConfig.unlock_system_type;
            unlockCultivateCondition.SystemId = mPackageConfig.unlock_system_id;
            unlockCultivateCondition.SystemStatus = (UECultivateUnlockCondition.UnlockSystemStatus)mPackageConfig.unlock_system_status;
            mUnlockCultivateConditions.Add(unlockCultivateCondition);
        }
    }

    /// <summary>
    /// Entry i of stage_addon_package_ids opens at stage i + 1. Packages with no addons are
    /// skipped, so list positions can drift from OpenStage. For example, ids [a, b, c] with b empty
    /// give entries with OpenStage 1 and 3.
    /// </summary>
    List<BreakAttribute> InitBreakAttributes(int stage = 0)
    {
        List<BreakAttribute> list = new List<BreakAttribute>();
        if (mPackageConfig != null)
        {
            for (int i = 0; i < mPackageConfig.stage_addon_package_ids.Length; i++)
            {
                List<AddonProp> addons = UEPropUtil.GetAddonPropsByAddonPackID(mPackageConfig.stage_addon_package_ids[i]);
                if (addons.Count > 0)
                {
                    BreakAttribute breakAttribute = new BreakAttribute();
                    breakAttribute.Addons = addons;
                    breakAttribute.Stage = stage;
                    breakAttribute.OpenStage = i + 1;
                    list.Add(breakAttribute);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Only Stage changes; Addons and OpenStage keep the values from InitBreakAttributes.
    /// </summary>
    void SetBreakAttributesStage(int stage)
    {
        if (mBreakAttributes != null)
        {
            for (int i = 0; i < mBreakAttributes.Count; i++)
            {
                mBreakAttributes[i].Stage = stage;
            }
        }
    }

    /// <summary>获取最大阶级属性(模型展示)</summary>
    /// <returns></returns>
    public List<CultivateAttr> GetMaxStageAttr()
    {
        // Builds a star array with every slot at cultivate_max_times, so each attribute is shown
        // fully starred at the max stage. IsOpen on these entries is still judged against the
        // current CultivateStage.
        COMMON_CULTIVATE_STAGE_CONFIG config = GetMaxStageConfig();
        if (config == null)
        {
            return new List<CultivateAttr>();
        }
        short[] arrTimes = new short[config.cultivate_attrs.Length];
        for (int i = 0; i < config.cultivate_attrs.Length; ++i)
        {
            arrTimes[i] = (short)config.cultivate_max_times;
        }
        return GetStageAttr(config, arrTimes);
    }

    /// <summary>
    /// Returns a freshly built list with Stage set to max_stage. The stored mBreakAttributes are
    /// left unchanged.
    /// </summary>
    public List<BreakAttribute> GetMaxStageBreakAttributes()
    {
        List<BreakAttribute> list = new List<BreakAttribute>();
        if (mPackageConfig == null)
        {
            return list;
        }
        list = InitBreakAttributes(mPackageConfig.max_stage);
        return list;
    }



    /// <summary>获取阶级属性(当前阶级)</summary>
    public List<CultivateAttr> GetStageAttr(COMMON_CULTIVATE_STAGE_CONFIG stageConfig, short[] arrTimes)
    {
        // Position i in arrTimes, stageConfig.cultivate_attrs and mPackageConfig.addon_open_info
        // all describe the same attribute. For that reason, addon_open_info needs at least as many
        // entries as cultivate_attrs.
        List<CultivateAttr> cultivateAttrs = new List<CultivateAttr>();
        if (mPackageConfig == null)
        {
            return cultivateAttrs;
        }
        if (stageConfig == null)
        {
            return cultivateAttrs;
        }

        // A star array of the wrong length gives no attributes at all, rather than a partial list.
        if (arrTimes.Length != stageConfig.cultivate_attrs.Length)
        {
            return cultivateAttrs;
        }

        for (int i = 0; i < stageConfig.cultivate_attrs.Length; ++i)
        {
            // The addon is scaled by stars times the per-star step. For example, 3 stars with
            // upgrade_per_times 2 multiply the addon by 6.
            int times = arrTimes[i] * stageConfig.cultivate_attrs[i].upgrade_per_times;

            AddonProp addonProp = GetAddon(mPackageConfig.addon_open_info[i].addon_package_config_id, times);
            if (addonProp == null)
            {
                // Attributes whose addon package has no props are dropped, so list positions can
                // differ from config positions.
                continue;
            }

            CultivateAttr attr = new CultivateAttr();
            attr.OpenStage = mPackageConfig.addon_open_info[i].open_stage;
            // The attribute counts as open once the current stage reaches its open_stage. For
            // example, open_stage 2 is open at stage 2 and above.
            attr.IsOpen = mPackageConfig.addon_open_info[i].open_stage <= CultivateStage;
            attr.NowAddonProp = addonProp;
            attr.Power = addonProp.GetPower();
            attr.StarNum = arrTimes[i];
            attr.CultivateMaxTimes = stageConfig.cultivate_max_times;
            attr.BaseAddonProp = GetAddon(mPackageConfig.addon_open_info[i].addon_package_config_id, stageConfig.cultivate_attrs[i].base_times);
            attr.BasePower = attr.BaseAddonProp.GetPower();
            cultivateAttrs.Add(attr);
        }
        return cultivateAttrs;
    }

    /// <summary>
    /// Only the first prop of the addon package is used; it is cloned and the clone is scaled by
    /// times. Returns null when the package lookup gives null or an empty list.
    /// </summary>
    AddonProp GetAddon(uint tid, int times)
    {
        List<AddonProp> tmp = UEPropUtil.GetAddonPropsByAddonPackID(tid);
        if (tmp == null) return null;
        if (tmp.Count == 0) return null;
        AddonProp cloneAddon = tmp[0].Clone();
        cloneAddon.Multiply(times);
        return cloneAddon;
    }

    /// <summary>
    /// 获取培养阶级配置
    /// </summary>
    /// <returns></returns>
    public COMMON_CULTIVATE_STAGE_CONFIG GetStageConfig()
    {
        // Maps stage n to cultivate_stage_config_ids[n - 1]. For example, stage 1 reads index 0.
        // Stage 0 and stages past the array length give null.
        if (mPackageConfig == null)
            return null;
        if (CultivateStage == 0)
            return null;

        if (CultivateStage > mPackageConfig.cultivate_stage_config_ids.Length)
            return null;

        return UEDataUtil.GetCommonCultivateStageConfig(mPackageConfig.cultivate_stage_config_ids[CultivateStage - 1]);
    }

    /// <summary>
    /// 获取最大阶级配置
    /// </summary>
    /// <returns></returns>
    public COMMON_CULTIVATE_STAGE_CONFIG GetMaxStageConfig()
    {
        // Reads max_stage as a 1-based position in cultivate_stage_config_ids, the same way
        // GetStageConfig reads CultivateStage. Returns null when max_stage is past the array
        // length.
        if (mPackageConfig == null)
            return null;

        if (mPackageConfig.max_stage > mPackageConfig.cultivate_stage_config_ids.Length)
            return null;

        return UEDataUtil.GetCommonCultivateStageConfig(mPackageConfig.cultivate_stage_config_ids[mPackageConfig.max_stage - 1]);
    }

    /// <summary>
    /// 获取培养包配置
    /// </summary>
    /// <returns></returns>
    public COMMON_CULTIVATE_PACKAGE_CONFIG GetPackageConfig()
    {
        // Depends on CultivateId being set, which the constructor does before calling this.
        return UEDataUtil.GetCommonCultivatePackageConfig(CultivateId);
    }

    /// <summary>
    /// 获取状态
    /// </summary>
    /// <returns></returns>
    public CultivateState GetState()
    {
        // Recomputes the state from the current fields; it does not read the cached StateType.
        // Without a package config, or at stage 0, the result is Lock.
        if (mPackageConfig == null || CultivateStage == 0)
        {
            return CultivateState.Lock;
        }

        // Upgrade is also the result when the stage has no stage config, because the star check
        // below is then skipped.
        CultivateState state = CultivateState.Upgrade;
        if (mStageConfig != null)
        {
            bool isAllStarUpgrade = true;
            for (int i = 0; i < mCultivateAttrs.Count; i++)
            {
                // Closed attributes never block the star check. An empty attribute list passes it
                // as well, so such a stage goes straight to Break or Max.
                if (mCultivateAttrs[i].IsOpen && !mCultivateAttrs[i].IsMaxStar())
                {
                    isAllStarUpgrade = false;
                }
            }
            if (isAllStarUpgrade)
            {
                // Full stars below max_stage mean Break. At max_stage or above they mean Max. For
                // example, with max_stage 5, full stars at stage 3 give Break and at stage 5 give
                // Max.
                if (CultivateStage < mPackageConfig.max_stage)
                {
                    state = CultivateState.Break;
                }
                else
                {
                    state = CultivateState.Max;
                }
            }
        }
        return state;
    }

    /// <summary>
    /// 获取模型显示的类型
    /// </summary>
    public VIEWPORTTYPE GetViewPortType()
    {
        // The first nonzero id wins, in the order mount, wing, servant, weapon, skin, title,
        // horcrux. This order differs from the enum order. INVALID means the UI data has no model
        // id, or the UI data is missing.
        if (GetMountID() != 0)
        {
            return VIEWPORTTYPE.MOUNT;
        }
        else if (GetWingID() != 0)
        {
            return VIEWPORTTYPE.WING;
        }
        else if (GetServantID() != 0)
        {
            return VIEWPORTTYPE.SERVANT;
        }
        else if (GetWeaponID() != 0)
        {
            return VIEWPORTTYPE.WEAPON;
        }
        else if (GetSkinID() != 0)
        {
            return VIEWPORTTYPE.SKIN;
        }
        else if (GetTitleId() != 0)
        {
            return VIEWPORTTYPE.TITLE;
        }
        else if (GetHorcruxId() != 0)
        {
            return VIEWPORTTYPE.HORCRUX;
        }

        return VIEWPORTTYPE.INVALID;
    }

    public float GetScale()
    {
        // Falls back to a neutral scale of 1 when there is no UI data.
        if (mUIDataCommonCultivatePackage != null)
        {
            return mUIDataCommonCultivatePackage.scale;
        }
        return 1.0f;
    }

    public float GetYOffSet()
    {
        if (mUIDataCommonCultivatePackage != null)
        {
            return mUIDataCommonCultivatePackage.yOffset;
        }
        return 0.0f;
    }

    /// <summary>
    /// 获取翅膀ID
    /// </summary>
    /// <returns></returns>
    public int GetWingID()
    {
        if (mUIDataCommonCultivatePackage != null)
        {
            return mUIDataCommonCultivatePackage.wingId;
        }
        return 0;
    }

    /// <summary>
    /// 获取坐骑ID
    /// </summary>
    /// <returns></returns>
    public int GetMountID()
    {
        if (mUIDataCommonCultivatePackage != null)
        {
            return mUIDataCommonCultivatePackage.mountId;
        }
        return 0;
    }

    /// <summary>
    /// 获取弟子ID
    /// </summary>
    /// <returns></returns>
    public int GetServantID()
    {
        if (mUIDataCommonCultivatePackage != null)
        {
            return mUIDataCommonCultivatePackage.servantId;
        }
        return 0;
    }

    /// <summary>
    /// 获取皮肤ID
    /// </summary>
    /// <returns></returns>
    public int GetSkinID()
    {
        if (mUIDataCommonCultivatePackage != null)
        {
            return mUIDataCommonCultivatePackage.skinId;
        }
        return 0;
    }

    /// <summary>
    /// 获取武器ID
    /// </summary>
    /// <returns></returns>
    public int GetWeaponID()
    {
        if (mUIDataCommonCultivatePackage != null)
        {
            return mUIDataCommonCultivatePackage.weaponId;
        }
        return 0;
    }

    public int GetWeaponEffectLv()
    {
        if (mUIDataCommonCultivatePackage != null)
        {
            return mUIDataCommonCultivatePackage.weaponEffectLv;
        }
        return 0;
    }

    /// <summary>
    /// 获取称号ID
    /// </summary>
    /// <returns></returns>
    public int GetTitleId()
    {
        if (mUIDataCommonCultivatePackage != null)
        {
            return mUIDataCommonCultivatePackage.titleId;
        }
        return 0;
    }

    /// <summary>
    /// 获取HorcruxId ID
    /// </summary>
    /// <returns></returns>
    public int GetHorcruxId()
    {
        if (mUIDataCommonCultivatePackage != null)
        {
            return mUIDataCommonCultivatePackage.horcruxId;
        }
        return 0;
    }

    /// <summary>
    /// 获取升级道具是否可购买
    /// </summary>
    /// <returns></returns>
    public bool IsOpenUpgradeItemBuy()
    {
        if (mUIDataCommonCultivatePackage != null)
        {
            return mUIDataCommonCultivatePackage.isOpenUpgradeItemBuy;
        }
        return false;
    }

    /// <summary>
    /// 自动升级
    /// </summary>
    /// <returns></returns>
    public bool IsOpenAutoUpgrade()
    {
        if (mUIDataCommonCultivatePackage != null)
        {
            return mUIDataCommonCultivatePackage.isOpenAutoUpgrade;
        }
        return false;
    }

    /// <summary>
    /// 自动升级道具购买
    /// </summary>
    /// <returns></returns>
    public bool IsOpenAutoUpgradeItemBuy()
    {
        if (mUIDataCommonCultivatePackage != null)
        {
            return mUIDataCommonCultivatePackage.isOpenAutoUpgradeItemBuy;
        }
        return false;
    }

    /// <summary>
    /// 突破道具购买
    /// </summary>
    /// <returns></returns>
    public bool IsOpenBreakItemBuy()
    {
        if (mUIDataCommonCultivatePackage != null)
        {
            return mUIDataCommonCultivatePackage.isOpenBreakItemBuy;
        }
        return false;
    }

    /// <summary>
    /// 自动突破
    /// </summary>
    /// <returns></returns>
    public bool IsOpenAutoBreak()
    {
        if (mUIDataCommonCultivatePackage != null)
        {
            return mUIDataCommonCultivatePackage.isOpenAutoBreak;
        }
        return false;
    }

    /// <summary>
    /// 自动突破道具购买
    /// </summary>
    /// <returns></returns>
    public bool IsOpenAutoBreakItemBuy()
    {
        if (mUIDataCommonCultivatePackage != null)
        {
            return mUIDataCommonCultivatePackage.isOpenAutoBreakItemBuy;
        }
        return false;
    }

    /// <summary>
    /// 入口展示类型
    /// </summary>
    /// <returns></returns>
    public int GetDisplayType()
    {
        if (mUIDataCommonCultivatePackage != null)
        {
            return mUIDataCommonCultivatePackage.displayType;
        }
        return 0;
    }

    /// <summary>
    /// 获取升级所需道具tid
    /// </summary>
    /// <returns></returns>
    public uint GetUpgradeNeedItemId()
    {
        // These need-item and need-money getters return a value only when the matching stage
        // config exists and the cached state fits. Upgrade costs need Upgrade and break costs need
        // Break. Otherwise item ids come back as 0, and counts and money as -1.
        if (mStageConfig == null)
        {
            return 0;
        }
        if (StateType != CultivateState.Upgrade)
        {
            return 0;
        }
        return mStageConfig.need_item_id;
    }

    /// <summary>
    /// 获取升级所需道具数量
    /// </summary>
    /// <returns></returns>
    public int GetUpgradeNeedItemNum()
    {
        if (mStageConfig == null)
        {
            return -1;
        }
        if (StateType != CultivateState.Upgrade)
        {
            return -1;
        }
        return mStageConfig.need_item_num;
    }

    /// <summary>
    /// 获取升级所需金子数量
    /// </summary>
    /// <returns></returns>
    public int GetUpgradeNeedMoney()
    {
        if (mStageConfig == null)
        {
            return -1;
        }
        if (StateType != CultivateState.Upgrade)
        {
            return -1;
        }
        return mStageConfig.cultivate_need_money;
    }

    /// <summary>
    /// 获取突破所需道具tid
    /// </summary>
    /// <returns></returns>
    public uint GetBreakNeedItemId()
    {
        // Reads the cached StateType, so the result reflects the last constructor or Init call.
        if (mStageConfig == null)
        {
            return 0;
        }
        if (StateType != CultivateState.Break)
        {
            return 0;
        }
        return mStageConfig.break_item_id;
    }

    /// <summary>
    /// 获取突破所需道具数量
    /// </summary>
    /// <returns></returns>
    public int GetBreakNeedItemNum()
    {
        if (mStageConfig == null)
        {
            return -1;
        }
        if (StateType != CultivateState.Break)
        {
            return -1;
        }
        return mStageConfig.break_item_num;
    }

    /// <summary>
    /// 获取突破所需金子数量
    /// </summary>
    /// <returns></returns>
    public int GetBreakNeedMoney()
    {
        if (mStageConfig == null)
        {
            return -1;
        }
        if (StateType != CultivateState.Break)
        {
            return -1;
        }
        return mStageConfig.break_need_money;
    }

    /// <summary>
    /// 获取名称
    /// </summary>
    /// <returns></returns>
    public string GetName()
    {
        if (mUIDataCommonCultivatePackage != null)
        {
            return mUIDataCommonCultivatePackage.name;
        }
        return string.Empty;
    }

    public List<CultivateAttr> GetCultivateAttr()
    {
        return mCultivateAttrs;
    }

    public List<UECultivateUnlockCondition> GetUnlockCondition()
    {
        return mUnlockCultivateConditions;
    }

    public List<BreakAttribute> GetBreakAttributes()
    {
        return mBreakAttributes;
    }

    /// <summary>
    /// True once ActiveStage is positive and the current stage has reached it. For example,
    /// ActiveStage 3 fails at stage 2 and passes at stage 3.
    /// </summary>
    public bool CanActive()
    {
        if(!IsCanActiveCultivate())
        {
            return false;
        }
        return CultivateStage >= ActiveStage;
    }

    /// <summary>
    /// An ActiveStage of 0 or below means this package can never be activated.
    /// </summary>
    public bool IsCanActiveCultivate()
    {
        return ActiveStage > 0;
    }

    /// <summary>
    /// ParentStorage is read only after CanActive passes. The package counts as activated when its
    /// id equals the parent's ActiveId.
    /// </summary>
    public ActiveState GetActiveState()
    {
        if (!CanActive())
        {
            return ActiveState.CanNotActive;
        }
        if (ParentStorage.ActiveId == CultivateId)
        {
            return ActiveState.Actived;
        }
        return ActiveState.CanActive;
    }

    /// <summary>
    /// 检测升级条件
    /// </summary>
    /// <param name="showNotify"></param>
    /// <returns></returns>
    public bool CheckUpgrade(bool showNotify = false)
    {
        // Checks run in order: stage config, cached Upgrade state, item count, then money. An item
        // shortfall returns before the money check, so at most one notification is shown. Money
        // failures are left to CheckMoney, which receives showNotify.
        if (mStageConfig == null)
        {
            return false;
        }

        if (StateType != CultivateState.Upgrade)
        {
            return false;
        }

        UEHostPackSet hostPackSet = UEGlobal.GetHostPackSet();
        if (hostPackSet == null)
            return false;
        // The owned count of the required item must reach need_item_num. For example, owning 4
        // against a need of 5 fails.
        if(hostPackSet.GetItemNum(mStageConfig.need_item_id, true)<mStageConfig.need_item_num)
        {
            if (showNotify)
            {
				UEGlobal.ShowNotify(UEGlobal.GetString("COMMON_CULTIVATE_UPGRADE_ERR_ITEM"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }
        UEHostTreasure hostPlayerTreasure = UEGlobal.GetHostTreasure();
        if (!hostPlayerTreasure.CheckMoney(mStageConfig.cultivate_need_money, showNotify))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 检测突破条件
    /// </summary>
    /// <param name="showNotify"></param>
    /// <returns></returns>
    public bool CheckBreak(bool showNotify = false)
    {
        // Same order as CheckUpgrade, with two extra gates: the stage config's is_open_break flag
        // and the presence of the host player.
        if (mStageConfig == null)
        {
            return false;
        }

        if (!mStageConfig.is_open_break)
        {
            return false;
        }
        
        if (StateType != CultivateState.Break)
        {
            return false;
        }

        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player == null)
            return false;

        UEHostPackSet hostPackSet = UEGlobal.GetHostPackSet();
        if (hostPackSet == null)
            return false;
        if (hostPackSet.GetItemNum(mStageConfig.break_item_id, true) < mStageConfig.break_item_num)
        {
            if (showNotify)
            {
				UEGlobal.ShowNotify(UEGlobal.GetString("COMMON_CULTIVATE_BREAK_ERRO_ITEM"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }
        UEHostTreasure hostPlayerTreasure = UEGlobal.GetHostTreasure();
        if (!hostPlayerTreasure.CheckMoney(mStageConfig.break_need_money, showNotify))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 检测解锁条件
    /// </summary>
    /// <param name="showNotify"></param>
    /// <returns></returns>
    public bool CheckUnlock(bool showNotify = false)
    {
        // Passes only for a package whose cached state is Lock, and only when every condition's
        // CanActive holds. A null or empty condition list passes.
        if (StateType != CultivateState.Lock)
        {
            return false;
        }

        if (mUnlockCultivateConditions != null)
        {
            for (int i = 0; i < mUnlockCultivateConditions.Count; i++)
            {
                if (!mUnlockCultivateConditions[i].CanActive())
                {
                    return false;
                }
            }
        }

        return true;
    }
}

/// <summary>
/// 解锁条件
/// </summary>
public class UECultivateUnlockCondition
{
    public enum UnlockConditionType
    {
        /// <summary>道具</summary>
        Item,
        /// <summary>任务</summary>
        Task,
        /// <summary>系统</summary>
        System
    }

    /// <summary>系统类型</summary>
    public enum UnlockSystemType
    {
        /// <summary>
        /// INVALID takes 0, so the following members get 1 through 6. A condition built without a
        /// system part keeps this default.
        /// </summary>
        INVALID = 0,
        Title,
        Skin,
        Mount,
        Wing,
        Horcrux,
        CommonCultivate
    }

    /// <summary>
    /// Unlock is 0, Active is 1 and MaxStage is 2, matching the raw unlock_system_status values
    /// cast in UECultivateInfo.
    /// </summary>
    public enum UnlockSystemStatus
    {
        /// <summary>拥有系统</summary>
        Unlock,
        /// <summary>系统激活</summary>
        Active,
        /// <summary>满级</summary>
        MaxStage
    }

    /// <summary>条件类型</summary>
    public UnlockConditionType UType;
    /// <summary>任务ID</summary>
    public uint TaskId;
    /// <summary>任务描述</summary>
    public uint TaskDesc;
    /// <summary>道具ID</summary>
    public uint ItemId;
    /// <summary>道具数量</summary>
    public int ItemNum;
    /// <summary>系统类型</summary>
    public UnlockSystemType SystemType;
    /// <summary>系统ID</summary>
    public uint SystemId;
    /// <summary>系统状态</summary>
    public UnlockSystemStatus SystemStatus;

    /// <summary>
    /// The condition is met when current progress reaches the required amount. A required item
    /// count of 0 is therefore always met.
    /// </summary>
    public bool CanActive()
    {
        int cur = 0;
        int max = 0;
        GetProgress(ref cur, ref max);
        return cur >= max;
    }

    /// <summary>
    /// Item conditions compare the owned count with ItemNum. Task and system conditions are
    /// pass/fail, with a required value of 1.
    /// </summary>
    public void GetProgress(ref int cur, ref int max)
    {
        switch (this.UType)
        {
            case UnlockConditionType.Item:
                cur = GetItemNum();
                max = ItemNum;
                break;
            case UnlockConditionType.Task:
                cur = GetTaskPro();
                max = 1;

                break;
            case UnlockConditionType.System:
                cur = GetSystemPro();
                max = 1;
                break;
        }
    }

    int GetTaskPro()
    {
        // Gives 0 when the host task manager or the task template is missing. Otherwise it returns
        // the completion count, so one completion satisfies the required 1.
        UEHostTask hostTask = UEGlobal.GetHostTaskMan();
        if (hostTask == null)
        {
            return 0;
        }
        UETaskDef.UETask task = UEGlobal.GetTaskMan().GetTaskTempByID(TaskId);
        if (task == null)
        {
            return 0;
        }

        return hostTask.GetTaskCompleteCount(TaskId);
    }

    int GetItemNum()
    {
        UEHostPackSet hostPackage = UEGlobal.GetHostPackSet();
        if (hostPackage != null)
        {
            return hostPackage.GetItemNum(ItemId, true);
        }

        return 0;
    }

    int GetSystemPro()
    {

        // Each system check yields 1 on success and 0 otherwise. INVALID and unknown types give 0,
        // so such a condition is never met.
        switch (SystemType)
        {
            case UnlockSystemType.Title:
                if (CheckTitle())
                {
                    return 1;
                }
                break;

            case UnlockSystemType.Skin:
                if (CheckSkin())
                {
                    return 1;
                }
                break;
            case UnlockSystemType.Mount:
                if (CheckMount())
                {
                    return 1;
                }
                break;
            case UnlockSystemType.Wing:
                if (CheckWing())
                {
                    return 1;
                }
                break;
            case UnlockSystemType.Horcrux:
                if (CheckHorcrux())
                {
                    return 1;
                }
                break;
            case UnlockSystemType.CommonCultivate:
                if (CheckCultivate())
                {
                    return 1;
                }
                break;
            default:
                break;

        }
        return 0;
    }

    public string GetUnlockDesc()
    {
        string unlockDesc = null;
        // Switches on SystemType even for task and item conditions. Those leave SystemType at
        // INVALID and so return null.
        switch (SystemType)
        {
            case UnlockSystemType.Title:
                unlockDesc = GetTitleDesc();
                break;

            case UnlockSystemType.Skin:
                unlockDesc = GetSkinDesc();
                break;
            case UnlockSystemType.Mount:
                unlockDesc = GetMountDesc();
                break;
            case UnlockSystemType.Wing:
                unlockDesc = GetWingDesc();
                break;
            case UnlockSystemType.Horcrux:
                unlockDesc = GetHorcruxDesc();
                break;
            case UnlockSystemType.CommonCultivate:
				unlockDesc = GetCommonCultivateDesc();
                break;
            default:
                break;

        }
        return unlockDesc;
    }

    #region 内置函数

    string GetTitleDesc()
    {
        UETitleInfo titleInfo = GetTitleInfo();
        if (titleInfo != null)
        {
			return GetStringByType(UEGlobal.GetString("COMMON_CULTIVATE_UNLOCK_CONDTION_TITLE"), titleInfo.name);
        }
        return null;
    }

    bool CheckTitle()
    {
        UETitleInfo titleInfo = GetTitleInfo();
        if (titleInfo != null)
        {
            // Only the Unlock status can pass for titles. Active and MaxStage always return false
            // here.
            if (titleInfo.CanUse && SystemStatus == UnlockSystemStatus.Unlock)
            {
                return true;
            }
        }
        return false;
    }

    UETitleInfo GetTitleInfo()
    {
        UETitleMan titleMan = UETitleMan.Get();
        return titleMan.getTitleInfo((int)SystemId);
    }


    string GetSkinDesc()
    {
        if (UEGlobal.GetUserSkin() == null)
            return null;
        SKIN_CONFIG skinConfig = UEGlobal.GetUserSkin().GetConfig(SystemId);
        if (skinConfig != null)
        {
			return GetStringByType(UEGlobal.GetString("COMMON_CULTIVATE_UNLOCK_CONDTION_SKIN"), skinConfig.name);
        }
        return null;
    }

    bool CheckSkin()
    {
        if (UEGlobal.GetUserSkin() == null)
            return false;

        // As with titles, only the Unlock status can pass.
        if (UEGlobal.GetUserSkin().IsSkinUnlockFover((UInt16)SystemId))
        {
            if (SystemStatus == UnlockSystemStatus.Unlock)
            {
                return true;
            }
        }
      
        return false;
    }

    string GetMountDesc()
    {
        UEHostMount mount = UEGlobal.GetHostMount();
        if (mount != null)
        {
            // The mount's activation stage is passed through, and only the Active template uses
            // it.
            return GetStringByType(UEGlobal.GetString("COMMON_CULTIVATE_UNLOCK_CONDTION_MOUNT"), mount.GetCellName((int)SystemId), mount.GetMountActiveStage((int)SystemId));
        }
        return null;
    }

    bool CheckMount()
    {
        UEHostMount mount = UEGlobal.GetHostMount();
        if (mount == null)
        {
            return false;
        }
        // A missing unlock record fails every status. Unlock passes as soon as the record exists.
        UEHostMount.MountInfo.UnLockMount unlockMount =mount.GetUnlockMountInfo((int)SystemId);
        if (unlockMount != null)
        {
            if (SystemStatus == UnlockSystemStatus.Unlock)
            {
                return true;
            }
            else if (SystemStatus == UnlockSystemStatus.Active)
            {
                // Active passes once the mount level reaches its activation stage. For example,
                // level 4 against an activation stage of 3 passes.
                if (unlockMount.MountLevel >= mount.GetMountActiveStage((int)SystemId))
                {
                    return true;
                }
            }
            else if (SystemStatus == UnlockSystemStatus.MaxStage)
            {
                // MaxStage needs both the exact max level and full stars on that level.
                if (mount.GetMountMaxStage((int)SystemId) == unlockMount.MountLevel && mount.IsMountStarFull(unlockMount))
                {
                    return true;
                }
            }
        }
        return false;
    }

    string GetWingDesc()
    {
        WING_CONFIG wingConfig = UEDataUtil.GetWingConfig(SystemId);
        if (wingConfig != null)
        {
			return GetStringByType(UEGlobal.GetString("COMMON_CULTIVATE_UNLOCK_CONDTION_WING"), wingConfig.name);
        }
        return null;
    }

    bool CheckWing()
    {
        UEHostWing wing = UEGlobal.GetHostUser().HostWing;
        if (wing == null)
        {
            return false;
        }
        UEHostWing.WingInfo.UnLock unlockWing = wing.GetWingInfo((int)SystemId);
        if (unlockWing != null)
        {
            if (SystemStatus == UnlockSystemStatus.Unlock)
            {
                // Unlock passes for any wing state other than locked, while MaxStage needs
                // WING_STATE_OK. The Active status has no branch and always fails.
                if (unlockWing.state != WING_STATE.WING_STATE_LOCKED)
                {
                    return true;
                }
            }
            else if (SystemStatus == UnlockSystemStatus.MaxStage)
            {
                if (unlockWing.state == WING_STATE.WING_STATE_OK)
                {
                    return true;
                }
            }
        }
        return false;
    }

    string GetHorcruxDesc()
    {
        UEHostHorcrux hostHorcrux = UEGlobal.GetHostHorcruxMan();
        // The horcrux config is looked up twice: once to check it exists and again to read
        // activeStage for the message.
        if (hostHorcrux != null && UEHostHorcrux.GetHorcruxConfig(SystemId) != null)
        {
            UIDataHorcrux horcrux = hostHorcrux.GetHorcruxUIData(SystemId);
			return GetStringByType(UEGlobal.GetString("COMMON_CULTIVATE_UNLOCK_CONDTION_HORCRUX"), horcrux.name
                , UEHostHorcrux.GetHorcruxConfig(SystemId).activeStage);
        }
        return null;
    }

    bool CheckHorcrux()
    {
        UEHostHorcrux hostHorcrux = UEGlobal.GetHostHorcruxMan();
        if (hostHorcrux == null)
        {
            return false;
        }
        
        UnlockHorInfo unlockHorcrux = hostHorcrux.GetUnlockHorInfoById(SystemId);
        if (unlockHorcrux != null)
        {
            if (SystemStatus == UnlockSystemStatus.Unlock)
            {
                // Unlock passes for any stage type above Clear. The Active and MaxStage branches
                // only match their own statuses, so a single status picks exactly one test.
                if (unlockHorcrux.GetStageType() > UEHostHorcrux.HorcruxStageType.Clear)
                {
                    return true;
                }
            }
            if (SystemStatus == UnlockSystemStatus.Active)
            {

                if (unlockHorcrux.CanActive())
                {
                    return true;
                }
            }
            else if (SystemStatus == UnlockSystemStatus.MaxStage)
            {
                if (unlockHorcrux.GetStageType() == UEHostHorcrux.HorcruxStageType.Max)
                {
                    return true;
                }
            }
        }
        return false;
    }
        
    string GetCommonCultivateDesc()
    {
        UECultivateInfo cultivate = UECommonCultivateUtil.GetCultivateInfo(SystemId);
        if (cultivate != null)
        {
			// The string key is built from the storage enum name. Each storage type therefore
			// needs its own localized key.
			return GetStringByType(UEGlobal.GetString("COMMON_CULTIVATE_UNLOCK_CONDTION_CULTIVATE_" + cultivate.Storage.ToString()), cultivate.GetName(), cultivate.ActiveStage);
        }
        return null;
    }

    bool CheckCultivate()
    {
        UECultivateInfo cultivate = UECommonCultivateUtil.GetCultivateInfo(SystemId);
        if (cultivate != null)
        {
            if (SystemStatus == UnlockSystemStatus.Unlock)
            {
                // Calls GetState, so the target's state is recomputed rather than read from its
                // cached StateType. Any state above Lock, that is Upgrade, Break or Max, counts as
                // unlocked.
                if (cultivate.GetState() > UECultivateInfo.CultivateState.Lock)
                {
                    return true;
                }
            }
            if (SystemStatus == UnlockSystemStatus.Active)
            {
                if (cultivate.CanActive())
                {
                    return true;
                }
            }
            else if (SystemStatus == UnlockSystemStatus.MaxStage)
            {
                // MaxStage passes only when the target is at max_stage with every open attribute
                // at full stars, which is the condition GetState maps to Max.
                if (cultivate.GetState() == UECultivateInfo.CultivateState.Max)
                {
                    return true;
                }
            }
        }
        return false;
    }


    string GetStringByType(string systemName, string name,int activeStage = 0)
    {
        // Picks the template by SystemStatus. systemName and name fill the first two slots, and
        // activeStage is used only by the Active template. Callers that pass no stage leave it at
        // 0.
        switch(SystemStatus)
        {
            case UnlockSystemStatus.Unlock:
			return string.Format(UEGlobal.GetString("COMMON_CULTIVATE_UNLOCK_CONDTION_DESC_UNLOCK"), systemName, name);
            case UnlockSystemStatus.Active:
			return string.Format(UEGlobal.GetString("COMMON_CULTIVATE_UNLOCK_CONDTION_DESC_ACTIVE"), systemName, name, activeStage);
            case UnlockSystemStatus.MaxStage:
			return string.Format(UEGlobal.GetString("COMMON_CULTIVATE_UNLOCK_CONDTION_DESC_MAX_STAGE"), systemName, name);
        }
        return null;
    }

    #endregion
}
