/*
 * Tracks the advancement state of one equipment item (its advance level, blessing value and up to
 * five inherited-property stars) and answers level, limit, fight-power and decompose-refund
 * queries from config records. BindIvtrEquip attaches an item, reads max_advance_level from its
 * essence, picks the per-slot EQUIP_ADVANCE_CONFIG from the lowest set bit among the first ten
 * bits of the item's EquipMask, and seeds each star's RefineId and open level. ReadAdvanceDynaData
 * then overlays the level, blessing and star values received in an EquipAdvanceDynamicaData. Most
 * queries check CanEquipAdvance first, so an unbound instance, or one whose item has no advance
 * levels, answers 0, false, -1 or null. Per-level EQUIP_TRAIN_CONFIG records are fetched through
 * the data manager by the IDs in the advance config's train_conf list.
 */
using System.IO;
using System.Collections.Generic;
using System;
using BelraVex;

public class UEIvtrEquipAdvance
{

    /// <summary>
    /// Config IDs of the advance config records, indexed by EQUIPMENT_SLOT value 0–9;
    /// GetEquipAdvanceConfigByPosition uses the slot number directly as the index.
    /// </summary>
    static private uint[] mEquipAdvanceConfigTids = { 15181, 15182, 15183, 15184, 15185, 15186, 15187, 15188, 15189, 15189 };
    /// <summary>
    /// Lazily filled cache parallel to mEquipAdvanceConfigTids; it is static, so one loaded record
    /// serves every instance bound to an item in that slot.
    /// </summary>
    static private EQUIP_ADVANCE_CONFIG[] mEquipAdvanceConfigs = new EQUIP_ADVANCE_CONFIG[10];
    
    private int advance_level = 1;//进阶等级, 1~10
    private int advance_bless_value = 0;//祝福值
    private int advance_prop_num = 0;//继承属性数
    /// <summary>
    /// One entry per inherited property. InitStarInfo fills RefineIds only when the advance
    /// config's prop_id list has exactly this many entries, and ReadAdvanceDynaData indexes it up
    /// to five.
    /// </summary>
    private EquipAdvanceProp[] advance_stars = new EquipAdvanceProp[5];

    /// <summary>
    /// Set by a bind and cleared by DebindIvtrEquip; together with a positive AdvanceMaxLevel it is
    /// what CanEquipAdvance tests.
    /// </summary>
    private bool isBindEquip = false;
    private UEIvtrEquip bindIvtrEquip = null;
    private EQUIPMENT_ESSENCE equipConfig = null;
    private EQUIP_ADVANCE_CONFIG AdvanceConfig = null;//品阶配置
    private int AdvanceMaxLevel = 0;//最大进阶等级


    public UEIvtrEquipAdvance()
    {
        // Starts unbound, at level 1, with five default star entries.
        DebindIvtrEquipAndDefaultValue();
    }

    /// <summary>
    /// A copy with star entries of its own, bound to the same item as this one.
    /// </summary>
    public UEIvtrEquipAdvance Clone()
    {
        // After MemberwiseClone the bound item, essence and advance config are shared references;
        // star slots that are null stay null in the copy.
        UEIvtrEquipAdvance advance = (UEIvtrEquipAdvance)MemberwiseClone();
        advance.advance_stars = new EquipAdvanceProp[advance_stars.Length];
        for (int i = 0; i < advance_stars.Length; i++)
        {
            if (advance_stars[i] != null)
                advance.advance_stars[i] = advance_stars[i].Clone();
        }
        return advance;
    }

    public void SetDefaultValueInDynaData()
    {
    }
    /// <summary>
    /// Resets level to 1 and zeroes blessing and property count, but star entries that already
    /// exist keep their values; only null slots get fresh defaults.
    /// </summary>
    private void DefaultValue()
    {
        advance_level = 1;
        advance_bless_value = 0;//祝福值
        advance_prop_num = 0;//继承属性数
        if (advance_stars == null)
            advance_stars = new EquipAdvanceProp[5];
        for(int i=0; i<advance_stars.Length; i++)
            {
                if(advance_stars[i] == null)
                    advance_stars[i] = new EquipAdvanceProp();
            }
    }

    public void BindIvtrEquip(UEIvtrEquip item)//具体数据转化在update_data
    {
        // Binding null or the item already bound changes nothing. Otherwise the old binding is
        // dropped and configs are recomputed, while level, blessing and stars are left for
        // ReadAdvanceDynaData to update.
        if (item == null)
        {
            return;
        }

        if (item == bindIvtrEquip)
        {
            return;
        }
        DebindIvtrEquip();
        this.bindIvtrEquip = item;
        isBindEquip = true;
        //根据工具数据重新计算
        ReCalulateDataBasedOnIvtrEquip();
    }
    /// <summary>
    /// A missing essence, a max level of zero or a missing slot config each end in DebindIvtrEquip,
    /// so afterwards the instance is either unbound or has AdvanceConfig set.
    /// </summary>
    private void ReCalulateDataBasedOnIvtrEquip()//一个装备物品只会计算一次，后面计算是用bindUEIvtrEquip
    {
        //默认参数
        isBindEquip = true;

        if (bindIvtrEquip == null)
        {
            DebindIvtrEquip();
            return;
        }
        equipConfig = bindIvtrEquip.DBEssence;
        if (equipConfig == null)
        {
            DebindIvtrEquip();
            return;
        }

        // isBindEquip was already set above, so from here CanEquipAdvance depends only on this
        // value being positive.
        AdvanceMaxLevel = equipConfig.max_advance_level;
        //能进阶则初始化
        if (CanEquipAdvance() == true)
        {
            //计算item对应的AdvanceConfig
            for (int i = 0, maxslots = 10; i < maxslots; i++)
            {

                // Takes the lowest set bit among the first ten mask bits as the slot; e.g. an
                // EquipMask of 0x14 has bits 2 and 4 set and selects slot 2. A mask with none of
                // these bits leaves AdvanceConfig null, which unbinds below.
                if (((1 << i) & bindIvtrEquip.EquipMask) != 0)
                {
                    AdvanceConfig = GetEquipAdvanceConfigByPosition((EQUIPMENT_SLOT)i);
                    break;
                }
            }
            if (AdvanceConfig == null)
            {
                DebindIvtrEquip();
                return;
            }
            //设置继承属性
            InitStarInfo();
        }
        else
        {
            DebindIvtrEquip();
        }
    }

    /// <summary>
    /// Copies the advance config's prop_id list into the stars' RefineIds by position, then marks
    /// which stars the max level can open and the first level that opens each. Existing stars and
    /// ratios are not touched. If prop_id's length differs from the star array's, nothing is
    /// assigned.
    /// </summary>
    private void InitStarInfo()
    {
        if (CanEquipAdvance() == false)
            return;
        if(AdvanceConfig == null)
            return;
        int[] propIds = AdvanceConfig.prop_id;
        if (propIds == null)
            return;
        if (advance_stars == null)
            advance_stars = new EquipAdvanceProp[5];
        if (advance_stars.Length == propIds.Length)
        {
            for (int i = 0; i < advance_stars.Length; i++)
            {
                if (advance_stars[i] == null)
                    advance_stars[i] = new EquipAdvanceProp();

                advance_stars[i].RefineId = propIds[i];
            }
        }
        else
        {
            return;
        }
        // The property count at the max advance level bounds isCanOpen: with a limit of 3, stars
        // 0–2 can open and stars 3–4 cannot. A limit of 0 or a missing config list skips this
        // whole step.
        int curEquipPropLimit = GetCurrentEquipPropLimit();
        EQUIP_TRAIN_CONFIG[] levelConfig = GetCurEquipAllStarConfig();
        if (curEquipPropLimit > 0 && levelConfig != null)
        {
            for (int i = 0; i < advance_stars.Length; i++)
            {
                if (advance_stars[i] != null)
                {
                    if (i + 1 <= curEquipPropLimit)
                    {
                        advance_stars[i].isCanOpen = true;
                    }
                    else
                    {
                        advance_stars[i].isCanOpen = false;
                    }
                    // openLevel becomes the 1-based index of the first train config whose prop_num
                    // reaches i+1; e.g. prop_num values 1,1,2,3,… give star 2 an openLevel of 4.
                    // If no level reaches it, openLevel keeps its previous value.
                    for (int j = 0; j < levelConfig.Length; j++)
                    {
                        if (levelConfig[j] != null)
                        {
                            if (levelConfig[j].prop_num >= (i + 1))
                            {
                                advance_stars[i].openLevel = j + 1;
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only forgets the item and its configs; level, blessing and star data stay as they were.
    /// </summary>
    public void DebindIvtrEquip()
    {
        isBindEquip = false;
        bindIvtrEquip = null;
        equipConfig = null;
        AdvanceConfig = null;
        AdvanceMaxLevel = 0;
    }
    public void DebindIvtrEquipAndDefaultValue()
    {
        DebindIvtrEquip();
        DefaultValue();
    }

    /// <summary>
    /// True only while bound to an item whose essence gives a positive max advance level.
    /// </summary>
    public bool CanEquipAdvance()
    {
        if (isBindEquip == false)
            return false;
        if (AdvanceMaxLevel > 0)
            return true;
        return false;
    }
    public int GetEquipMaxAdvanceLevel()
    {
        return AdvanceMaxLevel;
    }

    public bool IsEquipAdvanced()
    {
        //装备消息为0或1都认为是未进阶
        if (CanEquipAdvance() == false)
            return false;
        if (advance_level <= 0)
            return false;
        if (advance_stars == null)
            return false;
        // A level above 1 always counts as advanced; at exactly level 1, any star above zero also
        // counts.
        if (advance_level > 1)
            return true;
        if (advance_level == 1 && advance_stars != null)
        {
            for (int i = 0; i < advance_stars.Length; i++)
            {
                if (advance_stars[i] != null && advance_stars[i].stars > 0)
                    return true;
            }
        }
        return false;
    }
    public bool IsEquipReachAdvanceMaxLevel()
    {
        if (CanEquipAdvance() == false)
            return false;
        // Levels beyond the max also count as reached.
        if (advance_level >= AdvanceMaxLevel)
            return true;
        return false;
    }
    public int GetCurrentEquipAdvanceLevel()
    {
        if (CanEquipAdvance() == false)
            return 0;
        return advance_level;
    }

    /// <summary>
    /// 装备当前进阶级最大属性条数
    /// </summary>
    /// <returns></returns>
    public int GetCurrentEquipPropLimit()
    {
        if (CanEquipAdvance() == false)
            return 0;
        // Reads prop_num from the train config of the max advance level, not the current one; 0
        // when that config can't be loaded.
        EQUIP_TRAIN_CONFIG obj = GetCurEquipMaxAdvanceLevelStarConfig();
        if (obj != null)
        {
            return obj.prop_num;
        }
        return 0;
    }
    /// <summary>
    /// 获取开放该属性的进阶等级
    /// </summary>
    /// <returns>返回进阶等级，返回-1表示装备不可进阶</returns>
	public int GetPropOpenLevel(int propNum)
    {
        if (CanEquipAdvance() == false)
            return -1;
        // Returns the 1-based level of the first train config whose prop_num is at least propNum;
        // -1 also comes back when the ten configs can't be built or no level reaches propNum.
        EQUIP_TRAIN_CONFIG[] levelConfig = GetCurEquipAllStarConfig();
        if (levelConfig != null)
        {
            for (int i = 0; i < levelConfig.Length; i++)
            {
                if (levelConfig[i] != null)
                {
                    if (levelConfig[i].prop_num >= propNum)
                    {
                        return i + 1;
                    }
                }
            }
        }
        return -1;
    }
    //合成处用
    public int GetCurrentEquipPropOpenNum()
    {
        if (CanEquipAdvance() == false)
            return 0;
        // prop_num of the current level's train config, 0 when it can't be loaded.
        EQUIP_TRAIN_CONFIG obj = GetCurEquipAdvanceLevelStarConfig();
        if (obj != null)
        {
            return obj.prop_num;
        }
        return 0;
    }
    public float GetEquipMergeStrengthenFactor()
    {
        if (CanEquipAdvance() == false)
            return 0f;
        // refine_prop_add of the current level's train config, 0 when it can't be loaded.
        EQUIP_TRAIN_CONFIG obj = GetCurEquipAdvanceLevelStarConfig();
        if (obj != null)
        {
            return obj.refine_prop_add;
        }
        return 0f;
    }

    /// <summary>
    /// 获取当前进阶级装备基础战力加成
    /// </summary>
    /// <returns></returns>
    public float GetCurrentEquipReinforceRatio()
    {
        if (CanEquipAdvance() == false)
            return 0f;
        if (advance_level <= 1)//装备没进阶也没进阶 1级为0加成
        {
            return 0f;
        }
        EQUIP_TRAIN_CONFIG cfg = GetCurEquipAdvanceLevelStarConfig();
        if(cfg == null)
            return 0f;
        return cfg.reinforce_prop_add;
    }

    /// <summary>
    /// 获取指定等级的配置
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    private EQUIP_TRAIN_CONFIG GetCurEquipTrainConfigByAdvanceLevel(int level)
    {
        if (CanEquipAdvance() == false)
            return null;
        // A level is valid only if it lies in 1–10, does not exceed the item's max level and has
        // an entry in train_conf; level n reads train_conf[n-1].
        if (level <= 0 || level > 10)
            return null;
        if (level > AdvanceMaxLevel)
            return null;
        if (AdvanceConfig == null ||
            AdvanceConfig.train_conf == null)
            return null;
        if (level > AdvanceConfig.train_conf.Length)
            return null;
        EQUIP_TRAIN_CONFIG obj = null;
        {
            DATA_TYPE itemDataType;
            // Null when the data manager has no record for the ID or the record is of another
            // type.
            obj = UEGlobal.GetDataMan().GetData((uint)AdvanceConfig.train_conf[level - 1], ID_SPACE.ID_SPACE_CONFIG, out itemDataType) as EQUIP_TRAIN_CONFIG;
        }
        return obj;
    }
    /// <summary>
    /// 获取当前装备最大进阶等级的强化配置
    /// </summary>
    /// <returns></returns>
    public EQUIP_TRAIN_CONFIG GetCurEquipMaxAdvanceLevelStarConfig()
    {
        return GetCurEquipTrainConfigByAdvanceLevel(AdvanceMaxLevel);
    }
    /// <summary>
    /// 获取当前装备当前进阶等级的强化配置
    /// </summary>
    /// <returns></returns>
    public EQUIP_TRAIN_CONFIG GetCurEquipAdvanceLevelStarConfig()
    {
        return GetCurEquipTrainConfigByAdvanceLevel(advance_level);
    }
    /// <summary>
    /// 获取当前装备下一级的强化配置
    /// </summary>
    /// <returns></returns>
    public EQUIP_TRAIN_CONFIG GetCurEquipNextAdvanceLevelStarConfig()
    {
        // Null once advance_level equals AdvanceMaxLevel, because the lookup rejects levels above
        // the max.
        return GetCurEquipTrainConfigByAdvanceLevel(advance_level + 1);
    }
    /// <summary>
    /// 获取当前装备所有进阶等级的强化配置
    /// </summary>
    /// <returns></returns>
    public EQUIP_TRAIN_CONFIG[] GetCurEquipAllStarConfig()
    {
        if (CanEquipAdvance() == false)
            return null;
        // Needs exactly ten train_conf entries; slot i of the result holds level i+1's config and
        // may be null when that ID yields no EQUIP_TRAIN_CONFIG.
        if (AdvanceConfig == null ||
            AdvanceConfig.train_conf == null ||
            AdvanceConfig.train_conf.Length != 10)
            return null;
        EQUIP_TRAIN_CONFIG[] objs = new EQUIP_TRAIN_CONFIG[10];
        {
            DATA_TYPE itemDataType;
            EQUIP_TRAIN_CONFIG confObj;
            for (int i = 0; i < AdvanceConfig.train_conf.Length; i++)
            {
                confObj = null;
                confObj = UEGlobal.GetDataMan().GetData((uint)AdvanceConfig.train_conf[i], ID_SPACE.ID_SPACE_CONFIG, out itemDataType) as EQUIP_TRAIN_CONFIG;
                objs[i] = confObj;
            }
        }
        
        return objs;
    }
    /// <summary>
    /// 获取当前装备上继承属性的星级
    /// </summary>
    /// <returns></returns>
    public EquipAdvanceProp[] GetCurrentEquipAdvanceStarsInfo()
    {
        if (CanEquipAdvance() == false)
            return null;
        // Returns the live array, not a copy, so a caller's edits change this instance.
        return advance_stars;
    }
    /// <summary>
    /// 获取当前进阶等级继承属性的星级上限
    /// </summary>
    /// <returns></returns>
    public int GetCurEquipStarLimit()
    {
        // There is no CanEquipAdvance check here, but the config lookup makes one, so an unbound
        // instance still gets 0.
        EQUIP_TRAIN_CONFIG obj = GetCurEquipAdvanceLevelStarConfig();
        if (obj != null)
            return obj.prop_star_max;
        return 0;
    }
    /// <summary>
    /// 当前装备当前等级的祝福值
    /// </summary>
    /// <returns></returns>
    public int GetCurrentEquipBlessingValue()
    {
        if (CanEquipAdvance() == false)
            return 0;
        // The blessing shows only while advanced, below max level and with every current-level
        // property at full stars; otherwise 0 even if advance_bless_value is nonzero.
        if (IsEquipAdvanced() == false)
            return 0;
        if (IsEquipReachAdvanceMaxLevel() == true)
            return 0;
        if (IsEquipAdvanceCurFullStar() == false)
            return 0;
        return advance_bless_value;
    }
    /// <summary>
    /// 检查装备是否满足当前进阶等级的星级要求
    /// </summary>
    /// <returns></returns>
    public bool IsEquipAdvanceCurFullStar()
    {
        if (CanEquipAdvance() == false)
            return false;
        EQUIP_TRAIN_CONFIG obj = GetCurEquipAdvanceLevelStarConfig();
        if (obj == null)
            return false;
        if (advance_stars == null)
            return false;
        // A config with zero properties or zero max stars never counts as full.
        if (obj.prop_num <= 0)
            return false;
        if (obj.prop_star_max <= 0)
            return false;
        if (advance_stars.Length < obj.prop_num)
            return false;
        // Checks only the first prop_num stars against prop_star_max; e.g. prop_num 2, max 5 and
        // stars 5,4 gives false.
        for (int i = 0; i < obj.prop_num; i++)
        {
            if (advance_stars[i] != null)
            {
                if (advance_stars[i].stars < obj.prop_star_max)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        return true;
    }
    /// <summary>
    /// 当前装备当前等级的祝福值上限
    /// </summary>
    /// <returns></returns>
    public int GetCurrentEquipBlessingValueLimit()
    {
        if (CanEquipAdvance() == false)
            return 0;
        EQUIP_TRAIN_CONFIG obj = GetCurEquipAdvanceLevelStarConfig();
        if (obj != null)
            return obj.advance_bless_top;
        return 0;
    }
    /// <summary>
    /// 装备进阶系统中装备对应的战力加成
    /// </summary>
    /// <returns></returns>
    public int GetEquipAdvancePower()
    {
        if (CanEquipAdvance() == false)
            return 0;
        if (advance_stars == null)
            return 0;
        if (advance_level <= 0)
            return 0;
        int power = 0;
        float ratio_cur_total = 0;
        float ratio_cur_present = 0;
        float ratio_cur_pervious = 0;
        float ratio_refine = 0;

        DATA_TYPE itemDataType;
        REFINE_ADDON_CONFIG stageConfig = null;
        // Sums a fight-power share for each star that has a RefineId and a positive combined
        // ratio; a star whose REFINE_ADDON_CONFIG can't be loaded adds nothing.
        for (int i = 0; i < advance_stars.Length; i++)
        {
            if (advance_stars[i] != null && advance_stars[i].RefineId > 0)
            {
                ratio_cur_total = 0;
                ratio_cur_present = 0;
                ratio_cur_pervious = 0;
                ratio_cur_total = advance_stars[i].ratio_present + advance_stars[i].ratio_pervious;
                ratio_cur_present = advance_stars[i].ratio_present;
                ratio_cur_pervious = advance_stars[i].ratio_pervious;
                if (ratio_cur_total > 0)
                {
                    stageConfig = null;
                    stageConfig = UEGlobal.GetDataMan().GetData((uint)advance_stars[i].RefineId, ID_SPACE.ID_SPACE_CONFIG, out itemDataType) as REFINE_ADDON_CONFIG;
                    if (stageConfig != null)
                    {
                        ratio_refine = stageConfig.high;
                        // When high is at least 1, ratio times high is first turned into a whole
                        // count of units, each worth the fight power divided by high; e.g. a total
                        // ratio of 0.5 with high 10 gives 5 units of one tenth each. Below 1 the
                        // ratio scales the fight power directly.
                        if (ratio_refine >= 1f)
                        {
                            power += UEMathUtil.FloatToInt(UEMathUtil.FloatToInt(ratio_cur_total * ratio_refine, 0) * (UEPropUtil.GetRefineAddonFightPower(stageConfig, 1f, stageConfig.combat, bindIvtrEquip) / ratio_refine), 0);
                        }
                        else
                        {
                            power += UEMathUtil.FloatToInt(ratio_cur_total * UEPropUtil.GetRefineAddonFightPower(stageConfig, 1f, stageConfig.combat, bindIvtrEquip), 0);
                        }
                    }
                }
            }
        }
        return power;
    }

    /// <summary>
    /// 获取装备当前进阶等级分解返还所需的物品ID和数量，返回null表示不可返还
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, int> GetEquipDecomposeReturnMaterialAndAmount()
    {
        // Null for items that aren't advanced; otherwise a map from item ID to amount, which may
        // be empty when no level yields anything.
        if (CanEquipAdvance() == false)
            return null;
        if (IsEquipAdvanced() == false)
            return null;
        Dictionary<int, int> returnValue = new Dictionary<int, int>();

        DATA_TYPE itemDataType;
        EQUIP_TRAIN_CONFIG trainConfig = null;

        int starCount = 0;
        float ratio = 0f;
        int bless_max = 0;
        float bless_num = 0f;
        int tid = 0;
        int returnAmount = 0;

        // starCount is only reset at the start of each level, so the last level's star count begins at
        // zero.
        for (int i = 1; i <= advance_level; i++)
        {
            starCount = 0;
            ratio = 0f;
            bless_max = 0;
            bless_num = 0f;
            tid = 0;
            returnAmount = 0;
            {
                trainConfig = null;
                // A level whose train config can't be loaded is skipped and refunds nothing.
                if (i >= 1 && i <= AdvanceConfig.train_conf.Length)
                    trainConfig = UEGlobal.GetDataMan().GetData((uint)AdvanceConfig.train_conf[i - 1], ID_SPACE.ID_SPACE_CONFIG, out itemDataType) as EQUIP_TRAIN_CONFIG;
            }
            if (trainConfig == null)
                continue;

            //已经完成的所有进阶级别（0<=advance_level< MAX）,只返还星晶,不学习星区
            if (i < advance_level)
            {
                bless_num = 0;
                tid = 0; returnAmount = 0;
                {
                    ratio = trainConfig.train_success_ratio;

                    // Finished levels are refunded as if every property had reached max stars and
                    // the blessing cap had been filled; e.g. prop_num 2, prop_star_max 5,
                    // train_req_item_num 3 and train_success_ratio 0.5 give 10 stars, 30 items,
                    // and 30 / 0.5 = 60 returned.
                    starCount = trainConfig.prop_num * trainConfig.prop_star_max;
                    bless_max = trainConfig.advance_bless_top;

                    if (starCount > 0 && ratio > 0)
                    {
                        tid = trainConfig.train_req_item_id;
                        bless_num = trainConfig.train_req_item_num * starCount;
                        returnAmount = UEMathUtil.FloatToInt(bless_num / ratio, 0f);
                    }

                    if (tid > 0 && returnAmount > 0)
                    {
                        // Amounts for the same item ID from several levels and from both refund
                        // kinds add up under one key.
                        if (returnValue.ContainsKey(tid))
                        {
                            returnValue[tid] += returnAmount;
                        }
                        else
                        {
                            returnValue.Add(tid, returnAmount);
                        }
                    }

                    bless_num = 0;
                    tid = 0; returnAmount = 0;
                    if (bless_max > 0)
                    {
                        tid = trainConfig.advance_req_item_id;
                        bless_num = bless_max;
                        // Blessing refund for a finished level: the blessing cap times
                        // per_bless_return_materials, paid in advance_req_item_id.
                        returnAmount = UEMathUtil.FloatToInt(bless_num * trainConfig.per_bless_return_materials, 0f);
                    }

                    if (tid > 0 && returnAmount > 0)
                    {
                        if (returnValue.ContainsKey(tid))
                        {
                            returnValue[tid] += returnAmount;
                        }
                        else
                        {
                            returnValue.Add(tid, returnAmount);
                        }
                    }
                }
            }
            //最后一个进阶级别（advance_level == MAX）,归还星晶，竹币
            else
            {
                bless_num = 0;
                tid = 0; returnAmount = 0;
                {
                    ratio = trainConfig.train_success_ratio;
                    // The current level refunds only the stars actually earned on its first
                    // prop_num entries, and only when the star array is that long.
                    if (trainConfig.prop_num > 0 && advance_stars != null && advance_stars.Length >= trainConfig.prop_num)
                    {
                        for (int j = 0; j < trainConfig.prop_num; j++)
                        {
                            if (advance_stars[j] != null)
                            {
                                starCount += advance_stars[j].stars;
                            }
                        }
                    }

                    if (starCount > 0 && ratio > 0)
                    {
                        tid = trainConfig.train_req_item_id;
                        bless_num = trainConfig.train_req_item_num * starCount;
                        returnAmount = UEMathUtil.FloatToInt(bless_num / ratio, 0f);
                    }

                    if (tid > 0 && returnAmount > 0)
                    {
                        if (returnValue.ContainsKey(tid))
                        {
                            returnValue[tid] += returnAmount;
                        }
                        else
                        {
                            returnValue.Add(tid, returnAmount);
                        }
                    }

                    bless_num = 0;
                    tid = 0; returnAmount = 0;
                    // The current level's blessing refund uses the stored advance_bless_value
                    // rather than the cap.
                    if (advance_bless_value > 0)
                    {
                        tid = trainConfig.advance_req_item_id;
                        bless_num = advance_bless_value;
                        returnAmount = UEMathUtil.FloatToInt(bless_num * trainConfig.per_bless_return_materials, 0f);
                    }
                    
                    if (tid > 0 && returnAmount > 0)
                    {
                        if (returnValue.ContainsKey(tid))
                        {
                            returnValue[tid] += returnAmount;
                        }
                        else
                        {
                            returnValue.Add(tid, returnAmount);
                        }
                    }
                }
            }
        }
        return returnValue;
    }

    /// <summary>
    /// Overlays level, blessing and per-star data from received data; values are copied as
    /// received, with no clamping to config ranges.
    /// </summary>
    public void ReadAdvanceDynaData(EquipAdvanceDynamicaData cmdData)
    {
        if (cmdData == null)
            return;
        advance_bless_value = cmdData.bless;//祝福值
        advance_level = cmdData.stage;//进阶阶段 配置表 1~10  传送时0-9
        advance_prop_num = cmdData.prop_num;//继承属性数 配置表 1~9
        // InitStarInfo allocates the array only when it is null, and assigns RefineIds only while
        // bound with a matching prop_id list.
        if (advance_stars == null||advance_stars.Length!=5)
        {
            InitStarInfo();
        }

        //属性传来的可能少于表的
        if (cmdData.advance_props != null)
        {
            // With five or fewer received entries, each one goes to the local star with the same
            // RefineId, tried first at the same index and then by scanning; a received entry whose
            // RefineId has no local match is dropped.
            if(cmdData.advance_props.Length <= 5)
            {
            for (int i = 0; i < cmdData.advance_props.Length; i++)
            {
                    if (cmdData.advance_props[i] != null && advance_stars[i] != null)
                    {
                        // A received RefineId of 0 is copied by position without any matching.
                        if (cmdData.advance_props[i].RefineId > 0)
                        {
                            if (cmdData.advance_props[i].RefineId == advance_stars[i].RefineId)
                            {
                                advance_stars[i].stars = cmdData.advance_props[i].stars;//继承属性星级 0~5
                                advance_stars[i].ratio_pervious = cmdData.advance_props[i].ratio_pervious;//上级强化对应的属性比例
                                advance_stars[i].ratio_present = cmdData.advance_props[i].ratio_present;//本级和本地强化对应的属性比例
                            }
                            else
                            {
                                for (int j = 0; j < advance_stars.Length; j++)
                                {
                                    if (advance_stars[j] != null && advance_stars[j].RefineId == cmdData.advance_props[i].RefineId)
                                    {
                                        advance_stars[j].stars = cmdData.advance_props[i].stars;//继承属性星级 0~5
                                        advance_stars[j].ratio_pervious = cmdData.advance_props[i].ratio_pervious;//上级强化对应的属性比例
                                        advance_stars[j].ratio_present = cmdData.advance_props[i].ratio_present;//本级和本地强化对应的属性比例
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                        advance_stars[i].stars = cmdData.advance_props[i].stars;//继承属性星级 0~5
                        advance_stars[i].ratio_pervious = cmdData.advance_props[i].ratio_pervious;//上级强化对应的属性比例
                        advance_stars[i].ratio_present = cmdData.advance_props[i].ratio_present;//本级和本地强化对应的属性比例
                    }
                }
            }
            }
            else
            {
                // With more than five received entries the walk goes over the local stars instead,
                // and each star pulls values from the received entry carrying its RefineId, so
                // extra received entries without a local match are ignored.
                for (int i = 0; i < advance_stars.Length; i++)
                {
                    if (cmdData.advance_props[i] != null && advance_stars[i] != null)
                    {
                        if (cmdData.advance_props[i].RefineId > 0)
                        {
                            if (cmdData.advance_props[i].RefineId == advance_stars[i].RefineId)
                            {
                                advance_stars[i].stars = cmdData.advance_props[i].stars;//继承属性星级 0~5
                                advance_stars[i].ratio_pervious = cmdData.advance_props[i].ratio_pervious;//上级强化对应的属性比例
                                advance_stars[i].ratio_present = cmdData.advance_props[i].ratio_present;//本级和本地强化对应的属性比例
                            }
                            else
                            {
                                for (int j = 0; j < cmdData.advance_props.Length; j++)
                                {
                                    if (cmdData.advance_props[j] != null && advance_stars[i].RefineId == cmdData.advance_props[j].RefineId)
                                    {
                                        advance_stars[i].stars = cmdData.advance_props[j].stars;//继承属性星级 0~5
                                        advance_stars[i].ratio_pervious = cmdData.advance_props[j].ratio_pervious;//上级强化对应的属性比例
                                        advance_stars[i].ratio_present = cmdData.advance_props[j].ratio_present;//本级和本地强化对应的属性比例
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            advance_stars[i].stars = cmdData.advance_props[i].stars;//继承属性星级 0~5
                            advance_stars[i].ratio_pervious = cmdData.advance_props[i].ratio_pervious;//上级强化对应的属性比例
                            advance_stars[i].ratio_present = cmdData.advance_props[i].ratio_present;//本级和本地强化对应的属性比例
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Loads and caches the slot's EQUIP_ADVANCE_CONFIG on first use. Out-of-range slots give null,
    /// and a failed lookup is not cached, so it is tried again on the next call.
    /// </summary>
    public static EQUIP_ADVANCE_CONFIG GetEquipAdvanceConfigByPosition(EQUIPMENT_SLOT slotPosition)
    {
        int index = (int)slotPosition;
        if (UEIvtrEquipAdvance.mEquipAdvanceConfigTids == null)
            return null;
        if (UEIvtrEquipAdvance.mEquipAdvanceConfigs == null)
            return null;
        if (index < 0 || index >= 10)
            return null;
        if (UEIvtrEquipAdvance.mEquipAdvanceConfigs[index] != null)
            return UEIvtrEquipAdvance.mEquipAdvanceConfigs[index];

        DATA_TYPE itemDataType;
        UEIvtrEquipAdvance.mEquipAdvanceConfigs[index] = UEGlobal.GetDataMan().GetData(UEIvtrEquipAdvance.mEquipAdvanceConfigTids[index], ID_SPACE.ID_SPACE_CONFIG, out itemDataType) as EQUIP_ADVANCE_CONFIG;
        return UEIvtrEquipAdvance.mEquipAdvanceConfigs[index];
    }
}

/// <summary>
/// One inherited-property slot. RefineId names a REFINE_ADDON_CONFIG, stars and the two ratios come
/// from received data, and openLevel and isCanOpen are set by InitStarInfo.
/// </summary>
public class EquipAdvanceProp
{
	public int stars = 0;
	public float ratio_init = 0f;
	public float ratio_pervious = 0f;
	public float ratio_present = 0f;
	public int RefineId = 0;
    public int openLevel = 0;
    public bool isCanOpen = false;
	public EquipAdvanceProp()
	{
		DefaultValue();
	}
	
	public EquipAdvanceProp Clone()
	{
		// All fields are value types, so the memberwise copy is fully independent of the source.
		return (EquipAdvanceProp)MemberwiseClone();
	}

	public void DefaultValue()
	{
		stars = 0;
		ratio_init = 0f;
		ratio_pervious = 0f;
		ratio_present = 0f;
		RefineId = 0;
        openLevel = 0;
        isCanOpen = false;
	}
}


/// <summary>
/// 服务器只会下发这个
///   int  special_merge_item_num;
///	  int  advance_stage; //进阶阶段 配置表 1~10  传送时0-9
///	  int  advance_bless_value;			//祝福值
///   int  advance_property_num;   				继承属性数
/// </summary>
public class EquipAdvanceDynamicaData
{
	public int special_merge_item_num = 0;
	public int stage = 0;
	public int bless = 0;
	public int prop_num = 0;
	/// <summary>
	/// Starts as five null slots; ReadData fills entries up to prop_num and leaves any entries past
	/// it as they were.
	/// </summary>
	public EquipAdvanceProp[] advance_props = new EquipAdvanceProp[5];
	public EquipAdvanceDynamicaData()
	{
		
	}
	public void ReadData(BinaryReader br, int data_len)
	{
		// Takes exactly data_len bytes from br up front, so br ends after this record even if the
		// fields use fewer bytes. Layout, little-endian as BinaryReader reads it: four Int32s
		// (special_merge_item_num, stage, bless, prop_num), then per property Int32 RefineId,
		// Int32 stars, Int32 ratio_init, Single ratio_pervious and Single ratio_present, 20 bytes
		// each; prop_num 3 needs 16 + 60 = 76 bytes. If the bytes run out first, the sub-reader
		// throws EndOfStreamException.
		Byte[] bt = br.ReadBytes(data_len);
		using (MemoryStream ms = new MemoryStream(bt))
		using (BinaryReader subBr = new BinaryReader(ms))
		{
			special_merge_item_num = subBr.ReadInt32();
			stage = subBr.ReadInt32();
			bless = subBr.ReadInt32();
			prop_num = subBr.ReadInt32();
            // prop_num above five grows advance_props to hold every received entry.
            if (advance_props == null || prop_num > advance_props.Length)
                advance_props = new EquipAdvanceProp[prop_num];
            // Zero or negative prop_num reads no entries; ratio_init arrives as an integer and is
            // widened to float.
            for (int i = 0; i < prop_num; i++)
            {
                advance_props[i] = new EquipAdvanceProp();
                advance_props[i].RefineId = subBr.ReadInt32();
                advance_props[i].stars = subBr.ReadInt32();
                advance_props[i].ratio_init = subBr.ReadInt32();
                advance_props[i].ratio_pervious = subBr.ReadSingle();
                advance_props[i].ratio_present = subBr.ReadSingle();
            }
		}
	}
}
