/*
 * Tracks the host player's military-title progress and the medals set into each title tier, and
 * answers UI queries about both. Init loads the tier list, builds one empty MedalInfo row per
 * tier, and creates the counter that Tick uses to refresh the cached list of bag medals. The inlay
 * checks read that cached list. Server messages replace or patch the shared mMedalInfos rows and
 * the player's tier (big level) and small level. The queries combine those values with the config
 * looked up by tier index. Attribute summaries merge medal addon props by type into a dictionary,
 * then sort them with main types first.
 */
using System.Collections.Generic;

using UnityEngine;

public class UEMilitaryTitleMan
{
    /// <summary>
    /// View model for one tier, filled by GetCellData. level is the player's small level within the
    /// tier: high_level for passed tiers, the live value for the current tier, and 0 for tiers not
    /// reached. starLevel is the 1-based stage that level falls in.
    /// </summary>
    public class MilitaryTitleCell
    {
        public string              name;
        public string              icon;
        public int                 starLevel;
        public string              stageDesc;

        // 阶
        public int                 bigLevel;

        // 星
        public int                 level;

        // 下一级
        public int                 nextLevel;

        // 该阶最大星
        public int                 maxLevel;

        /// <summary>
        /// Exploit needed at the current level, read from need_exploit[level - 1]. GetCellData
        /// falls back to need_exploit[0] when level is 0 or past the table.
        /// </summary>
        public int                 needMilitaryExploit;

        // 勋章信息
        public MedalInfo[]         medals;

        // 勋章需要等级
        public int[]               medalNeedLevel;

        // 勋章需要的银两
        public int[]               medalNeedMoney;

        // 勋章的属性描述
        public List<string>        medalProp;

        /// <summary>
        /// GetCellData sets level to maxLevel for tiers the player has passed, so those cells
        /// report true here.
        /// </summary>
        public bool IsMaxLevel()
        {
            return level >= maxLevel;
        }
    }

    /// <summary>
    /// Stats for one (tier, level) pair. GetBaseProp fills them from the config's per-level add_hp,
    /// add_atk and add_def arrays.
    /// </summary>
    public class MilitaryCellBaseProp
    {
        public int   bigLevel;
        public int   level;
        public string levelDesc;
        public int    hp;
        public int    atk;
        public int    def;
        public string spriteName;

        public string GetDefString()
        {
            // string.Format places the value wherever the localized format string puts its {0}
            // placeholder.
            return string.Format(UEGlobal.GetString("MILITARY_PROP_DEF"), def);
        }
        public string GetATKString()
        {
            return string.Format(UEGlobal.GetString("MILITARY_PROP_ATK"), atk);
        }
        public string GetHPString()
        {
            return string.Format(UEGlobal.GetString("MILITARY_PROP_HP"), hp);
        }
    }

    #region 变量
    /// <summary>
    /// Indexed by tier. Each entry's configId is how GetMilitaryTitleConfig finds that tier's
    /// config.
    /// </summary>
    private List<UIDataMilitaryTitle>               mMilitaryTitles;

    /// <summary>
    /// One MedalInfo array per tier, indexed by slot. InitMedals creates it, OnMsgHostMedalInfo
    /// replaces it whole, and the unlock, slot and upgrade handlers patch single entries.
    /// </summary>
    private List<MedalInfo[]>                       mMedalInfos;
    /// <summary>
    /// Bag medals cached by Tick. It starts empty, so the inlay checks return false until the
    /// counter first fires.
    /// </summary>
    private List<MedalSelectInfo>                   medals = new List<MedalSelectInfo>();
    /// <summary>
    /// Slots are grouped into display rows of this width. CheckCanInlayMedal divides a slot index
    /// by it to find the slot's row.
    /// </summary>
    private int                                     mMedalViewPerLine = 3;
    /// <summary>
    /// Filled lazily by GetHostPlayer. Methods call GetHostPlayer before reading this field.
    /// </summary>
    private UEHostPlayer                            player;
    /// <summary>
    /// Paces the bag-medal refresh in Tick. Its period is set in Init.
    /// </summary>
    private UECounter mCounter;
    private List<UIDataMilitaryMedalQualityFilter> mMilitaryMedalQualityFilter;
    #endregion

    public UEMilitaryTitleMan()
    {
    }

    public bool Init()
    {
        // The title list must be loaded before InitMedals runs, because InitMedals iterates it.
        mMilitaryTitles = UIDataUtil.GetLstMilitaryTitle();
        mMilitaryMedalQualityFilter = UIDataUtil.GetLstMilitaryMedalQualityFilter();
        InitMedals();
        mCounter = new UECounter();
        mCounter.period = 500;
        return true;
    }

    private void InitMedals()
    {
        // Placeholder rows. A tier gets one fresh MedalInfo per entry of its unlock_medal_slot
        // table, or a zero-length row when its config is missing. This keeps row indices aligned
        // with mMilitaryTitles.
        mMedalInfos           = new List<MedalInfo[]>();
        MILITARY_TITLE_CONFIG config = null;
        for (int i = 0; i < mMilitaryTitles.Count; i ++)
        {
            config = UEDataUtil.GetMilitaryTitleConfig(mMilitaryTitles[i].configId);

            if (config != null)
            {
                MedalInfo[] medals = new MedalInfo[config.unlock_medal_slot.Length];
                for (int j = 0; j < medals.Length; j ++)
                {
                    medals[j] = new MedalInfo();
                }
                mMedalInfos.Add(medals);
            }
            else
            {
                MedalInfo[] medals = new MedalInfo[0];
                mMedalInfos.Add(medals);
            }
        }
    }

    public MilitaryTitleCell[] GetCellsData()
    {
        // Returns null before Init; otherwise returns one cell per tier, in tier order.
        if (mMilitaryTitles == null) return null;
        MilitaryTitleCell[] rt = new MilitaryTitleCell[mMilitaryTitles.Count];
        for(int i = 0; i < rt.Length; i++)
        {
            rt[i] = GetCellData(i);
        }

        return rt;
    }

    #region 军衔GetCellData
    public MilitaryTitleCell GetCellData(int bigLevel)
    {
        MILITARY_TITLE_CONFIG config = null;
        MilitaryTitleCell     cell   = new MilitaryTitleCell();

        // bigLevel is indexed here without a bounds check, so it must be a valid tier index.
        if (mMilitaryTitles != null && mMilitaryTitles[bigLevel] != null && GetHostPlayer() != null && mMedalInfos != null)
        {
            cell.name = mMilitaryTitles[bigLevel].name;
            config = GetMilitaryTitleConfig(bigLevel); 
            
            if (config == null)
            {
                // A missing config yields a cell with only the name set.
                return cell;
            }
            cell.bigLevel = bigLevel;

            // Example with a high_level of 10 and the player at tier 2, small level 5: tier 1 gets
            // level 10 and nextLevel 0, tier 2 gets level 5 and nextLevel 6, and tier 3 gets 0 and
            // 0.
            if (player.MilitaryTitleBigLevel > bigLevel)
            {
                cell.level  = config.high_level;
                cell.nextLevel = 0;
            }
            else if (player.MilitaryTitleBigLevel == bigLevel)
            {
                cell.level  = player.MilitaryTitleSmallLevel;
                // nextLevel 0 means there is no further level in this tier. For example, small
                // level 10 with high_level 10 gives 0.
                cell.nextLevel = player.MilitaryTitleSmallLevel + 1 > config.high_level ? 0 : player.MilitaryTitleSmallLevel + 1;
            }
            else
            {
                cell.level = 0;
                cell.nextLevel = 0;
            }
            cell.maxLevel = config.high_level;

            // Stages are matched by the first one whose high_level is at least level. With stage
            // tops 3, 6 and 10, level 5 stops at i = 1, giving starLevel 2. Level 0 matches the
            // first stage, so a locked tier still gets that stage's icon and name, but its
            // starLevel is 0.
            for (int i = 0; i < config.stage.Length; i++)
            {
                // 当前等级的军阶
                if (cell.level <= config.stage[i].high_level)
                {
                    // 根据当前基础等级计算出阶
                    cell.starLevel = cell.level == 0 ? 0 : (i + 1);

                    cell.icon = UIUtility.GetIconName(config.stage[i].icon_path_id);
                    cell.stageDesc = UEGlobal.GetDataMan().GetTextByID(config.stage[i].name);
                    break;
                }
            }

            // 当前等级
            if (cell.level > 0 && cell.level <= config.need_exploit.Length)
            {
                // Level 3 reads need_exploit[2].
                cell.needMilitaryExploit = config.need_exploit[cell.level - 1];
            }
            else
            {
                // Covers level 0, which applies to tiers not yet reached, and any level beyond the
                // table.
                cell.needMilitaryExploit = config.need_exploit[0];
            }

            // 每个格子解锁要求
            cell.medalNeedLevel = new int[config.unlock_medal_slot.Length];
            cell.medalNeedMoney = new int[config.unlock_medal_slot.Length];
            // cell.medals stays null when the tier has no medal row.
            if (bigLevel < mMedalInfos.Count)
            {
                cell.medals = mMedalInfos[bigLevel];
            }

            for (int i = 0; i < cell.medalNeedLevel.Length; i++)
            {
                cell.medalNeedLevel[i] = config.unlock_medal_slot[i].need_level;
                cell.medalNeedMoney[i] = config.unlock_medal_slot[i].need_money;
            }

            // Summarizes only this tier's inlaid medals.
            cell.medalProp = GetMedalInfoPropsDesc(mMedalInfos[bigLevel]);
        }

        return cell;
    }
    #endregion

    #region 军衔检查能否升阶
    // 检查能否升阶
    public bool CheckCanUpgrade()
    {
        // GetUpgradeType returns ADVANCE or UPGRADE only after CanUpgrade has passed. The second
        // check and CheckMaterial then add the stage-boundary rule and the cost.
        MilitaryUpgradeType upgradeType = GetUpgradeType();
        if (upgradeType == MilitaryUpgradeType.INVALID)
        {
            return false;
        }
        if (upgradeType == MilitaryUpgradeType.ADVANCE)
        {
            if (!CanAdvance())
            {
                return false;
            }
        }
        else if (upgradeType == MilitaryUpgradeType.UPGRADE)
        {
            if (!CanUpgrade())
            {
                return false;
            }
        }
        // Cost is checked for both upgrade types. CheckMaterial chooses meritorious or money by
        // itself.
        if (!CheckMaterial())
        {
            return false;
        }
        return true;
    }

    // 检查能否升级
    public bool CanUpgrade()
    {
        // The gate is on exploit: the small level must be in 1..high_level and host exploit must
        // be at least need_exploit[small - 1]. For example, small level 4 compares against
        // need_exploit[3]. Small level 0 always fails.
        if (GetHostPlayer() == null)
        {
            return false;
        }

        MILITARY_TITLE_CONFIG config = null;
        config = GetMilitaryTitleConfig(player.MilitaryTitleBigLevel);
        
        if (config != null && player.MilitaryTitleSmallLevel >= 1 &&
            player.MilitaryTitleSmallLevel <= config.high_level)
        {
            int needMilitaryExploit = config.need_exploit[player.MilitaryTitleSmallLevel - 1];

            if (UEGlobal.GetHostExploit() >=  needMilitaryExploit)
            {
                return true;
            }
        }
        return false;
    }

    // 检查能否进阶
    public bool CanAdvance()
    {
        // Uses the same exploit threshold as CanUpgrade, but only when the small level is the top
        // level of some stage. The top level of the last tier is excluded.
        if (GetHostPlayer() == null)
        {
            return false;
        }

        MILITARY_TITLE_CONFIG config = null;
        config = GetMilitaryTitleConfig(player.MilitaryTitleBigLevel);
        
        if (config != null)
        {
            // 如果当前是满级
            if (player.MilitaryTitleBigLevel == mMilitaryTitles.Count - 1 && 
                player.MilitaryTitleSmallLevel == config.high_level)
            {
                return false;
            }

            // With stage tops 3, 6 and 10, small levels 3, 6 and 10 count as last levels, while 4
            // does not.
            bool isLastLevel = false;

            for (int i = 0; i < config.stage.Length; i++)
            {
                if (player.MilitaryTitleSmallLevel >= 1 && 
                    player.MilitaryTitleSmallLevel == config.stage[i].high_level)
                {
                    isLastLevel = true;
                    break;
                }
            }

            if (isLastLevel)
            {
                int needMilitaryExploit = config.need_exploit[player.MilitaryTitleSmallLevel - 1];

                if (UEGlobal.GetHostExploit() >= needMilitaryExploit)
                {
                    return true;
                }
            }
        }
        return false;
    }

    // 获取升阶类型
    public MilitaryUpgradeType GetUpgradeType()
    {
        // Returns INVALID unless CanUpgrade passes. The stage-top test runs first, so ADVANCE
        // takes precedence at a stage boundary. With stage tops 3, 6 and 10: small level 3 gives
        // ADVANCE, small level 4 gives UPGRADE, and the top of the final tier gives INVALID.
        if (GetHostPlayer() == null)
        {
            return MilitaryUpgradeType.INVALID;
        }

        MILITARY_TITLE_CONFIG config = null;
        config = GetMilitaryTitleConfig(player.MilitaryTitleBigLevel);
        
        if (config != null)
        {
            // 如果当前是满级
            if (player.MilitaryTitleBigLevel == mMilitaryTitles.Count - 1 && 
                player.MilitaryTitleSmallLevel == config.high_level)
            {
                return MilitaryUpgradeType.INVALID;
            }
            if (CanUpgrade())
            { 
                for (int i = 0; i < config.stage.Length; i++)
                {
                    if (player.MilitaryTitleSmallLevel == config.stage[i].high_level)
                    {
                        return MilitaryUpgradeType.ADVANCE;
                    }
                }
                if (player.MilitaryTitleSmallLevel >= 1 && player.MilitaryTitleSmallLevel <= config.high_level)
                {
                    return MilitaryUpgradeType.UPGRADE;
                }
            }
        }

        return MilitaryUpgradeType.INVALID;
    }

    // 检查升级或进阶需要的材料
    private bool CheckMaterial()
    {
        // Returns false when the treasure holder is missing, even if nothing is needed.
        UEHostTreasure host = UEGlobal.GetHostTreasure();

        if (host == null)
        {
            return false;
        }

        // This is non-zero only when the small level sits on a stage top that has a meritorious
        // cost. In that case only meritorious is compared and money is ignored. For example, a
        // cost of 200 passes when host meritorious is at least 200.
        int needMeritorious = GetUpgradeMeritorious();
        int needMoney       = GetUpgradeMoney();

        if (needMeritorious != 0)
        {
            if (UEGlobal.GetHostMeritorious() >= needMeritorious)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            // Ordinary levels are paid in money, taken from need_money[small - 1].
            if (host.Money >= needMoney)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    #endregion

    #region 获取属性信息

    public MilitaryCellBaseProp GetNowLevelBaseProp()
    {
        // Returns null at small level 0, because GetBaseProp rejects levels of 0 or below.
        if (GetHostPlayer() == null)
        {
            return null;
        }

        return GetBaseProp(player.MilitaryTitleBigLevel, player.MilitaryTitleSmallLevel);
    }

    public MilitaryCellBaseProp GetNextLevelBaseProp()
    {
        // Steps one level forward and rolls over at the top. Tier 1 level 10 with high_level 10
        // becomes tier 2 level 1. When the current config is missing, both values stay 0 and the
        // result is null. Past the last tier, the config lookup fails and the result is also null.
        if (GetHostPlayer() == null)
        {
            return null;
        }

        int bigLevel   = 0;
        int smallLevel = 0;
        MILITARY_TITLE_CONFIG config = null;
        config = GetMilitaryTitleConfig(player.MilitaryTitleBigLevel);
        
        if (config != null)
        {
            if (player.MilitaryTitleSmallLevel < config.high_level)
            {
                smallLevel = player.MilitaryTitleSmallLevel + 1;
                bigLevel   = player.MilitaryTitleBigLevel;
            }
            else
            {
                smallLevel = 1;
                bigLevel   = player.MilitaryTitleBigLevel + 1;
            }
        }
        return GetBaseProp(bigLevel, smallLevel);
    }

    public MilitaryCellBaseProp GetBaseProp(int bigLevel, int level)
    {
        MilitaryCellBaseProp cellBaseProperty = null;
        MILITARY_TITLE_CONFIG config = null;
        // Rejects a negative tier, a non-positive level, and (below) a level above high_level.
        // Each add_* array is read at level - 1, so the arrays need high_level entries.
        if (bigLevel < 0 || level <= 0)
        {
            return null;
        }
        config = GetMilitaryTitleConfig(bigLevel);
        
        if (config != null)
        {
            if (level > config.high_level)
            {
                return null;
            }
            cellBaseProperty          = new MilitaryCellBaseProp();
            cellBaseProperty.bigLevel = bigLevel;
            cellBaseProperty.level    = level;
            for (int i = 0; i < config.stage.Length; i++)
            {
                // Uses the stage whose low..high range contains level. levelDesc stays null if no
                // stage matches.
                if ((level >= config.stage[i].low_level) && level <= config.stage[i].high_level)
                {
                    cellBaseProperty.levelDesc = UEGlobal.GetDataMan().GetTextByID(config.stage[i].name);
                    break;
                }
            }
            cellBaseProperty.hp        = config.add_hp[level - 1];
            cellBaseProperty.atk       = config.add_atk[level - 1];
            cellBaseProperty.def       = config.add_def[level - 1];
            cellBaseProperty.spriteName = GetIconName(bigLevel, level);
        }

        return cellBaseProperty;
    }

    // 获取升阶需要的功勋
    public int GetUpgradeMeritorious()
    {
        // Returns the upgrade_meritorious of the stage whose top equals the current small level,
        // and 0 everywhere else. CheckMaterial relies on that 0.
        if (GetHostPlayer() == null)
        {
            return 0;
        }

        MILITARY_TITLE_CONFIG config = null;
        config = GetMilitaryTitleConfig(player.MilitaryTitleBigLevel);
        
        if (config != null)
        {
            for (int i = 0; i < config.stage.Length; i++)
            {
                if (player.MilitaryTitleSmallLevel == config.stage[i].high_level)
                {
                    return  config.stage[i].upgrade_meritorious;
                }
            }
        }

        return 0;
    }

    // 获取升级需要的银两
    public int GetUpgradeMoney()
    {
        // Small level 4 reads need_money[3].
        if (GetHostPlayer() == null)
        {
            return 0;
        }

        // 0级没有花费
        if (player.MilitaryTitleSmallLevel <= 0)
        {
            return 0;
        }
        MILITARY_TITLE_CONFIG config = null;
        config = GetMilitaryTitleConfig(player.MilitaryTitleBigLevel);
        
        if (config != null)
        {
            return config.need_money[player.MilitaryTitleSmallLevel - 1];
        }

        return 0;
    }
    #endregion

    // 获取可以镶嵌的勋章, 阶-1为背包勋章
    public List<MedalSelectInfo> GetHostMedals(bool includeMilitaryMedal = false, bool includeExperience = false)
    {
        // Inlaid medals come first, if requested, carrying bigLevel = tier and Index = slot. Bag
        // medals follow, carrying bigLevel = -1, Index = pack slot and their stack count. Each
        // group is sorted on its own, so inlaid medals always precede bag medals.
        List<MedalSelectInfo> rt = new List<MedalSelectInfo>();
        List<MedalSelectInfo> temp = new List<MedalSelectInfo>();
        if (includeMilitaryMedal) {
            
            temp.Clear();
            for (int i = 0; i < mMedalInfos.Count; i++)
            {
                for (int j = 0; j < mMedalInfos[i].Length; j++)
                {
                    if (mMedalInfos[i][j].medal != null)
                    {
                        MedalSelectInfo info = new MedalSelectInfo();
                        info.medal = mMedalInfos[i][j].medal;
                        info.bigLevel = i;
                        info.Index = j;
                        info.isCheck = false;
                        temp.Add(info);
                    }
                }
            }

            temp.Sort(SortMedalSelectInfoList);
            rt.AddRange(temp);
        }
        // Bag medals are read from the equip pack.
        UEInventory equipPack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_EQUIP_PACK);
        
        temp.Clear();
        for(int i = 0; i < equipPack.GetSize(); i ++)
        {
            UEIvtrItem item = equipPack.GetItem(i, false);
            if (item == null)
            {
                continue;
            }
            // Items that are not medals are skipped.
            UEIvtrMedal medal = item as UEIvtrMedal;
            if (medal == null) {
                continue;
            }

            if (medal != null)
            {
                // Experience medals are left out unless they are requested. Tick's default call
                // leaves them out.
                if (!includeExperience && medal.isExperience) {
                    continue;
                }
                MedalSelectInfo medalSelectInfo = new MedalSelectInfo();
                medalSelectInfo.medal = medal;
                medalSelectInfo.bigLevel = -1;
                medalSelectInfo.Index = i;
                medalSelectInfo.stackNum = equipPack.GetItemNumBySlot(i);
                medalSelectInfo.isCheck = false;
                temp.Add(medalSelectInfo);
            }
        }

        temp.Sort(SortMedalSelectInfoList);
        rt.AddRange(temp);

        return rt;
    }

    /// <summary>
    /// Orders by quality (descending), then reinforce level (descending), then power (descending).
    /// Quality 3 against 2 returns -1, so quality 3 sorts first. A pair containing a null medal
    /// compares as equal.
    /// </summary>
    private int SortMedalSelectInfoList(MedalSelectInfo i, MedalSelectInfo j) {
        if (i.medal == null || j.medal == null) {
            return 0;
        }

        if (i.medal.Quality > j.medal.Quality) {
            return -1;
        }
        else if (i.medal.Quality < j.medal.Quality) {
            return 1;
        }

        if (i.medal.reinforceLv > j.medal.reinforceLv) {
            return -1;
        }
        else if (i.medal.reinforceLv < j.medal.reinforceLv) {
            return 1;
        }
        
        if (i.medal.GetPower() > j.medal.GetPower()) {
            return -1;
        }
        else if (i.medal.GetPower() < j.medal.GetPower()) {
            return 1;
        }
        return 0;
    }

    // 获取能否升级文字描述 
    public string GetUpgradeText()
    {
        MilitaryUpgradeType upgradeType = GetUpgradeType();

        if (upgradeType == MilitaryUpgradeType.INVALID)
        {
            return string.Empty;
        }

        // Concatenating the enum appends its name, so ADVANCE produces the key
        // "MILITARY_UPGRADE_TEXT_ADVANCE".
        return UEGlobal.GetString("MILITARY_UPGRADE_TEXT_" + GetUpgradeType());
    }

    // 获取当前等级军衔阶级名称与字符
    public string GetStageLevelDesc(int bigLevel, int level)
    {
        // Either part becomes empty when level falls outside 1..high_level or the tier has no
        // config.
        return GetStageText(bigLevel, level) + GetLevelText(bigLevel, level);
    }

    // 获取当前等级阶级名称
    public string GetStageText(int bigLevel, int level)
    {
        // Names the first stage whose high_level is at least level. This is the same rule
        // GetIconName and GetCellData use.
        MILITARY_TITLE_CONFIG cfg = null;

        cfg = GetMilitaryTitleConfig(bigLevel);
        
        if (cfg != null && level > 0 && level <= cfg.high_level)
        {
            for (int i = 0; i < cfg.stage.Length; i++)
            {
                if (level <= cfg.stage[i].high_level)
                {
                    return UEGlobal.GetDataMan().GetTextByID(cfg.stage[i].name);
                }
            }
        }
        return string.Empty;
    }

    // 获取当前等级文字, 
    public string GetLevelText(int bigLevel, int level)
    {
        MILITARY_TITLE_CONFIG cfg = null;

        cfg = GetMilitaryTitleConfig(bigLevel);
        
        if (cfg != null && level > 0 && level <= cfg.high_level)
        {
            for (int i = 0; i < cfg.stage.Length; i++)
            {
                if (level <= cfg.stage[i].high_level)
                {
                    // Gives the position within the stage. With a stage running from low level 4
                    // to high level 6, level 5 gives 5 - 4 + 1 = 2.
                    return UEGlobal.GetString("LEVEL") + (level - cfg.stage[i].low_level + 1);
                }
            }
        }

        return string.Empty;
    }

    // 协议处理
    // 服务器返回信息, 与玩家的比较应该进行数据检查
    public void OnMsgHostMedalInfo(int bigLevel, int smallLevel, UEGSS2CGetHostMedalInfo.SlotInfo[,] hostMedalInfo)
    {
        // Overwrites the player's tier and small level with the server's values.
        if (GetHostPlayer() != null)
        {
            player.MilitaryTitleBigLevel   = bigLevel;
            player.MilitaryTitleSmallLevel = smallLevel;
        }

        
        mMedalInfos = new List<MedalInfo[]>();
        // One scratch array is reused for every row. Each row gets fresh MedalInfo objects and is
        // cloned before it is stored, so the stored rows do not share the array.
        MedalInfo[] rowOfMedal = new MedalInfo[9];

        // Reads a fixed grid of 5 rows by 9 columns, so hostMedalInfo must be at least that size.
        // Afterwards every row has 9 slots, whatever each config's slot count is.
        for (int row = 0; row < 5; row ++)
        {
            System.Array.Clear(rowOfMedal, 0, rowOfMedal.Length);

            for (int col = 0; col < 9; col ++)
            {
                rowOfMedal[col] = new MedalInfo();

                // A locked slot stays empty. Otherwise the medal is built from its id and content,
                // and a null result marks the slot as unlocked and empty.
                if (hostMedalInfo[row, col].isLock)
                {
                    rowOfMedal[col].slotState = MedalSlotState.LOCK;
                }
                else
                {
                    UEIvtrMedal medal = UEIvtrItem.CreateItem((uint)hostMedalInfo[row, col].medal_id, 0, 1, hostMedalInfo[row, col].content) as UEIvtrMedal;
                    rowOfMedal[col].medal     = medal;
                    rowOfMedal[col].slotState = medal == null ? MedalSlotState.UNLOCK : MedalSlotState.INLAY;
                }
            }
            mMedalInfos.Add(rowOfMedal.Clone() as MedalInfo[]);
        }
    }

    // 解锁
    public void OnMsgUnlockMedal(int bigLevel, int slot)
    {
        // Out-of-range tiers or slots are ignored. A valid slot becomes UNLOCK.
        if (bigLevel < mMedalInfos.Count && slot < mMedalInfos[bigLevel].Length)
        {
            mMedalInfos[bigLevel][slot].slotState = MedalSlotState.UNLOCK;
        }
    }

    // 镶嵌 卸载
    public void OnMsgMedalSlotInfo(int bigLevel, int slot, UEIvtrMedal medal)
    {
        // Handles both inlay and removal. A null medal means removal and leaves the slot UNLOCK.
        if (mMedalInfos != null && mMedalInfos.Count > bigLevel && mMedalInfos[bigLevel] != null)
        {
            mMedalInfos[bigLevel][slot].slotState = medal == null ? MedalSlotState.UNLOCK : MedalSlotState.INLAY;
            mMedalInfos[bigLevel][slot].medal     = medal;
        }
    }

    private UEHostPlayer GetHostPlayer()
    {
        // Asks the global again on each call until it returns a player, then keeps that player.
        if (player == null)
        {
            player = UEGlobal.GetHostPlayer();
        }

        return player;
    }

    // 获取已解锁的所有勋章的总属性，按照指定顺序排序
    public List<string> GetHostMedalProps()
    {
        // Totals across all tiers, ordered by SortPropList.
        return GetMedalInfoPropsDesc(mMedalInfos);
    }

    public List<string> GetMedalInfoPropsDesc(List<MedalInfo[]> info)
    {
        // Builds the merged dictionary through GetMedalInfoPropsDic, then formats it.
        Dictionary<uint, AddonProp> propDic = GetMedalInfoPropsDic(mMedalInfos);

        return ConvertPropDicToList(propDic);
    }

    public List<string> GetMedalInfoPropsDesc(MedalInfo[] info)
    {
        // Merges the props of one tier's row only.
        Dictionary<uint, AddonProp> propDic = new Dictionary<uint, AddonProp>();
        AddMedalInfoPropsToDic(info, propDic);

        return ConvertPropDicToList(propDic);
    }

    public List<string> GetMedalInfoPropsDesc(UEIvtrMedal medal)
    {
        // Merges one medal's base prop and addon props.
        Dictionary<uint, AddonProp> propDic = new Dictionary<uint, AddonProp>();
        AddMedalPropToDic(medal, propDic);

        return ConvertPropDicToList(propDic);
    }

    public List<string> GetMedalNextLevelInfoPropsDesc(UEIvtrMedal medal)
    {
        // Previews the props the medal would have at its next reinforce level.
        Dictionary<uint, AddonProp> propDic = new Dictionary<uint, AddonProp>();
        AddMedalPropToDic(medal.GetNextLevelBaseAddonProp(), propDic);
        AddMedalPropToDic(medal.GetNextLevelAddonPropList(), propDic);

        return ConvertPropDicToList(propDic);
    }

    private List<string> ConvertPropDicToList(Dictionary<uint, AddonProp> propDic)
    {
        // Flattens the dictionary, sorts it with main types first and then by type ascending, and
        // formats each entry with GetDesc.
        List<AddonProp> propList = GetMedalInfoPropList(propDic);
        propList.Sort(this.SortPropList);
        
        List<string> tmpStringList = new List<string>();
        for (int i = 0; i < propList.Count; i++)
        {
            if(propList[i] != null)
            {
                tmpStringList.Add(propList[i].GetDesc());
            }
        }
        
        return tmpStringList;
    }
    private Dictionary<uint, AddonProp> GetMedalInfoPropsDic(List<MedalInfo[]> info)
    {
        // Merges every tier's row into one dictionary, so the same type is summed across tiers.
        Dictionary<uint, AddonProp> propDic = new Dictionary<uint, AddonProp>();
        for (int i = 0; i < mMedalInfos.Count; i ++)
        {
            AddMedalInfoPropsToDic(mMedalInfos[i], propDic);
        }

        return propDic;
    }

    private void AddMedalInfoPropsToDic(MedalInfo[] medalInfo, Dictionary<uint, AddonProp> propDic)
    {
        // A null row is ignored, and empty slots are skipped.
        if (medalInfo == null) return;
        for (int j = 0; j < medalInfo.Length; j ++)
        {
            if (medalInfo[j].medal != null)
            {
                AddMedalPropToDic(medalInfo[j].medal, propDic);
            }
        }
    }

    private void AddMedalPropToDic(UEIvtrMedal medal, Dictionary<uint, AddonProp> propDic)
    {
        if (medal == null || propDic == null)
        {
            return;
        }

        AddMedalPropToDic(medal.BaseAddonProp, propDic);
        AddMedalPropToDic(medal.AddonPropLst, propDic);
    }

    private void AddMedalPropToDic(List<AddonProp> addonPropList, Dictionary<uint, AddonProp> propDic)
    {
        if (addonPropList == null || propDic == null)
        {
            return;
        }

        // Merges by type. The first occurrence of a type is stored as its Clone(), and later ones
        // are passed to Add on that stored entry. Two medals that each carry a prop of the same
        // type therefore end up as one entry.
        AddonProp tmpProp = null;
        for (int k = 0; k < addonPropList.Count; k ++)
        {
            // TryGetValue sets tmpProp to null when the key is missing, so a value from the
            // previous iteration never carries over.
            propDic.TryGetValue(addonPropList[k].type, out tmpProp);
            if (tmpProp != null)
            {
                tmpProp.Add(addonPropList[k]);
            }
            else
            {
                propDic.Add(addonPropList[k].type, addonPropList[k].Clone());
            }
        }
    }

    private List<AddonProp> GetMedalInfoPropList(Dictionary<uint, AddonProp> propDic)
    {
        // A null dictionary yields an empty list, not null.
        if (propDic == null)
        {
            return new List<AddonProp>();
        }

        List<AddonProp> propList = new List<AddonProp>();
        

        foreach (KeyValuePair<uint, AddonProp> pair in propDic)
        {
            if (pair.Value != null)
            {
                propList.Add(pair.Value);
            }
        }

        return propList;
    }

    // 排序
    private int SortPropList(AddonProp i, AddonProp j)
    {
        // Main types sort before the others, and each group is ordered by type ascending. Types
        // 70, 5 and 12 sort as 70, 5, 12.
        if (i == null || j == null)
        {
            return 0;
        }
        if (IsMainPropType(i.type) == true && IsMainPropType(j.type) == false)
        {
            return -1;
        }
        else if (IsMainPropType(i.type) == false && IsMainPropType(j.type) == true)
        {
            return 1;
        }
        else
        {
            if (i.type > j.type)
            {
                return 1;
            }
            else if (i.type == j.type)
            {
                return 0;
            }
            return -1;
        }
    }

    /// <summary>
    /// 判断属性是否需要加特殊优先级
    /// </summary>
    /// <param name="type">属性类型</param>
    private bool IsMainPropType(uint type)
    {
        // The range is inclusive at both ends.
        if (type >= 69 && type <= 73)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 软表
    /// </summary>
    private MILITARY_TITLE_CONFIG GetMilitaryTitleConfig(int level)
    {
        // Returns null when the list is not loaded, the index is past the end, or the entry is
        // null.
        if (mMilitaryTitles == null || level >= mMilitaryTitles.Count || mMilitaryTitles[level] == null)
        {
            return null;
        }
       
        return UEDataUtil.GetMilitaryTitleConfig(mMilitaryTitles[level].configId);
    }

    #region UI上的回应函数
    public void InlayMedalRe(int bigLevel, int medalSlot, int index)
    {
        // Forwards to the dialog only if it exists.
        DlgMilitaryTitleLevel dialog = UEGlobal.GetUIMan().GetDialog<DlgMilitaryTitleLevel>();

        if (dialog != null)
        {
            dialog.InlayMedalRe(bigLevel, medalSlot, index);
        }
    }

    public void UnlayMedalRe(int bigLevel, int medalSlot)
    {
        // Forwards to the dialog only if it exists.
        DlgMilitaryTitleLevel dialog = UEGlobal.GetUIMan().GetDialog<DlgMilitaryTitleLevel>();

        if (dialog != null)
        {
            dialog.UnlayMedalRe(bigLevel, medalSlot);
        }
    }

    public void UpgradeMedalRe(int bigLevel, int index, int medalTid, int medalLevel)
    {
        // The new reinforce level is applied only when the slot still holds a medal with the same
        // Tid. The dialogs below are refreshed either way.
        if (bigLevel >= 0 && bigLevel < mMedalInfos.Count && 
        index < mMedalInfos[bigLevel].Length && 
        mMedalInfos[bigLevel][index].medal != null && 
        mMedalInfos[bigLevel][index].medal.Tid == medalTid)
        {
            mMedalInfos[bigLevel][index].medal.ChangeReinforceLevel(medalLevel);
        }

        DlgTitleMain dialogTitle = UEGlobal.GetUIMan().GetDialog<DlgTitleMain>();
        if (dialogTitle != null)
        {
            dialogTitle.RefreshMeritorious();
        }

        DlgMilitaryMedal dialog = UEGlobal.GetUIMan().GetDialog<DlgMilitaryMedal>();
        if (dialog != null)
        {
            dialog.UpgradeMedalRe(bigLevel, index);
        }
    }

    public void DecomposeMedalRe()
    {
        // Notifies both dialogs, each only if it exists.
        DlgMilitaryMedalDecompose dialog = UEGlobal.GetUIMan().GetDialog<DlgMilitaryMedalDecompose>();
        if(dialog != null)
        {
            dialog.DecomposeMedalRe();
        }

        DlgMilitaryMedal dlgMedal = UEGlobal.GetUIMan().GetDialog<DlgMilitaryMedal>();
        if (dlgMedal != null)
        {
            dlgMedal.PlayerDecomposeEffect();
        }
    }
    #endregion

    // 获得图片名称
    public string GetIconName(int bigLevel, int smallLevel)
    {
        // Uses the icon of the first stage whose high_level is at least smallLevel. Returns empty
        // for bad input or a missing config.
        if (bigLevel < 0 || smallLevel <= 0)
        {
            return string.Empty;
        }
        MILITARY_TITLE_CONFIG config = GetMilitaryTitleConfig(bigLevel);
        if (config != null)
        {
            for (int i = 0; i < config.stage.Length; i++)
            {
                if (smallLevel <= config.stage[i].high_level)
                {
                    return UIUtility.GetIconName(config.stage[i].icon_path_id);
                }
            }
        }
        return string.Empty;
    }

    // 是否存在能升级的勋章 
    public bool HaveCanUpgradeMedal()
    {
        // True if any inlaid medal can upgrade and the host's meritorious covers its current
        // upgrade cost. A null row ends the scan with false.
        int host = UEGlobal.GetHostMeritorious();
        if (mMedalInfos == null)
        {
            return false;
        }
        for (int i = 0; i < mMedalInfos.Count; i ++)
        {
            if (mMedalInfos[i] == null)
            {
                return false;
            }
            for (int j = 0; j < mMedalInfos[i].Length; j ++)
            {
                if (mMedalInfos[i][j].medal != null 
                    && mMedalInfos[i][j].medal.CanUpgrade() 
                    && host >= mMedalInfos[i][j].medal.GetCurrentUpgradeMeritorious())
                {
                    return true;
                }
            }
        }
        return false;
    }

    // 是否存在可以解锁的栏位
    public bool HaveCanUnlockSlot()
    {
        // True if any tier has an unlockable slot.
        if (mMedalInfos == null)
        {
            return false;
        }
        for (int i = 0; i < mMedalInfos.Count; i ++)
        {
            if (HaveCanUnlockSlot(i))
            {
                return true;
            }
        }
        return false;
    }

    // 是否存在可以解锁的栏位
    public bool HaveCanUnlockSlot(int bigLevel)
    {
        // bigLevel is indexed without a bounds check, so it must be a valid tier index.
        if (mMedalInfos == null)
        {
            return false;
        }
        if (mMedalInfos[bigLevel] == null)
        {
            return false;
        }
        for (int i = 0; i < mMedalInfos[bigLevel].Length; i ++)
        {
            if (CheckCanUnlockMedal(bigLevel, i))
            {
                return true;
            }
        }
        return false;
    }

    // 检查是否能解锁勋章
    public bool CheckCanUnlockMedal(int bigLevel, int index)
    {
        // A slot can be unlocked when it is LOCK, its tier is not above the player's, the level
        // requirement is met, all earlier slots are unlocked, and money covers the cost. index
        // must also be valid for unlock_medal_slot.
        if (mMedalInfos == null)
        {
            return false;
        }
        if (mMedalInfos[bigLevel] == null)
        {
            return false;
        }
        if (mMedalInfos[bigLevel][index] == null)
        {
            return false;
        }
        if (GetHostPlayer() == null)
        {
            return false;
        }
        if (UEGlobal.GetHostTreasure() == null)
        {
            return false;
        }
        if (bigLevel > player.MilitaryTitleBigLevel)
        {
            return false;
        }
        if (mMedalInfos[bigLevel][index].slotState != MedalSlotState.LOCK)
        {
            return false;
        }
        MILITARY_TITLE_CONFIG config = GetMilitaryTitleConfig(bigLevel);
        if (config == null)
        {
            return false;
        }
        // Passed tiers count as fully levelled. With the player at tier 2 small level 4, tier 1
        // (high_level 10) uses 10 and tier 2 uses 4.
        int level = bigLevel < player.MilitaryTitleBigLevel ? config.high_level : player.MilitaryTitleSmallLevel;
        int slot = 0;
        // 解锁勋章的等级需要
        if (config.unlock_medal_slot[index].need_level > level)
        {
            // Fails if the slot's level requirement is above the effective level.
            return false;
        }
        // 解锁栏位检查，前一个栏位没有解锁不能解锁下一个栏位
        if (!CheckHaveUnlockInfo(bigLevel, index, out slot))
        {
            // The slot number from CheckHaveUnlockInfo is not used here.
            return false;
        }
        // The money check is the last gate.
        if (config.unlock_medal_slot[index].need_level <= level 
            && UEGlobal.GetHostTreasure().Money >= config.unlock_medal_slot[index].need_money)
        {
            return true;
        }

        return false;
    }

    // 检测当前栏位之前的栏位是否已解锁
    private bool CheckHaveUnlockInfo(int bigLevel, int index, out int slot)
    {
        // With index 3 and slot 1 locked, the result is false and slot = 2, the 1-based number of
        // the first locked earlier slot. slot stays 0 when the result is true.
        slot = 0;
        if (mMedalInfos == null)
        {
            return false;
        }
        if (mMedalInfos[bigLevel] == null)
        {
            return false;
        }
        for (int i = 0; i < mMedalInfos[bigLevel].Length; i ++)
        {
            if (i < index && mMedalInfos[bigLevel][i] != null && mMedalInfos[bigLevel][i].slotState == MedalSlotState.LOCK)
            {
                slot = i + 1;
                return false;
            }
        }

        return true;
    }

    // 背包是否存在勋章可以镶嵌到栏位
    public bool HaveCanInlaySlot()
    {
        // Depends on the bag medals that Tick cached.
        if (medals.Count == 0)
        {
            return false;
        }

        if (mMedalInfos == null)
        {
            return false;
        }
        
        for (int i = 0; i < mMedalInfos.Count; i++)
        {
            if (HaveCanInalySlotInBigLevel(i))
            {
                return true;
            }
        }

        return false;
    }

    public bool HaveCanInalySlotInBigLevel(int bigLevel)
    {
        // Only empty unlocked slots are considered.
        if (medals.Count == 0)
        {
            return false;
        }

        if (mMedalInfos == null)
        {
            return false;
        }

        if (bigLevel < 0 || bigLevel >= mMedalInfos.Count)
        {
            return false;
        }

        for (int j = 0; j < mMedalInfos[bigLevel].Length; j++)
        {
            if (mMedalInfos[bigLevel][j].slotState == MedalSlotState.UNLOCK)
            {
                if (CheckCanInlayMedal(bigLevel, j))
                {
                    return true;
                }
            }
        }

        return false;
    }

    // 检查是否可以镶嵌勋章
    public bool CheckCanInlayMedal(int bigLevel, int slot)
    {
        if (medals.Count == 0)
        {
            return false;
        }
        if (mMedalInfos == null)
        {
            return false;
        }
        if (bigLevel < 0 || bigLevel >= mMedalInfos.Count)
        {
            return false;
        }

        if (mMedalInfos[bigLevel] == null)
        {
            return false;
        }

        if (mMedalInfos[bigLevel][slot] == null)
        {
            return false;
        }

        if (mMedalInfos[bigLevel][slot].slotState != MedalSlotState.UNLOCK)
        {
            return false;
        }

        // Finds the display row of the slot. Slot 4 gives row 1, which covers slots 3 to 5.
        int index = slot / mMedalViewPerLine;

        // Succeeds if any cached bag medal has a type that no medal in that row has. A row holding
        // types A and B accepts a bag medal of type C, but not one of type A.
        for (int i = 0; i < medals.Count; i ++)
        {
            bool can = true;
            // 一行中不存在同类型勋章
            for (int j = 0; j < mMedalInfos[bigLevel].Length; j ++)
            {
                if (index == j / mMedalViewPerLine && mMedalInfos[bigLevel][j].medal != null && medals[i].medal.medalType == mMedalInfos[bigLevel][j].medal.medalType)
                {
                    can = false;
                    break;
                }
            }
            if (can)
            {
                return true;
            }
        }

        return false;
    }

    // 获取上一等级需要多少功勋
    public int GetLastLevelNeedExploit(int level)
    {
        // Applies only to the player's current tier; any other tier returns 0.
        if (GetHostPlayer() == null)
        {
            return 0;
        }

        if (level != player.MilitaryTitleBigLevel)
        {
            return 0;
        }

        int bigLevel   = 0;
        int smallLevel = 0;
        GetLastLevel(out bigLevel, out smallLevel);
        // At tier 0 small level 1 or below, GetLastLevel leaves (0, 0), so the result is 0.
        if (bigLevel <= 0 && smallLevel <= 0)
        {
            return 0;
        }

        MILITARY_TITLE_CONFIG config = GetMilitaryTitleConfig(bigLevel);
        // From tier 2 small level 1, the previous level is tier 1 at its high_level, say 10. That
        // reads need_exploit[9] of tier 1's config.
        return config.need_exploit[smallLevel - 1];
    }

    // 获取上一等级
    private void GetLastLevel(out int bigLevel, out int smallLevel)
    {
        // Steps back one level. At small level 1 it rolls to the previous tier's top level.
        bigLevel   = 0;
        smallLevel = 0;
        
        if (GetHostPlayer() == null)
        {
            return;
        }

        if (player.MilitaryTitleSmallLevel > 1)
        {
            bigLevel   = player.MilitaryTitleBigLevel;
            smallLevel = player.MilitaryTitleSmallLevel - 1;
        }
        else if (player.MilitaryTitleBigLevel > 0)
        {
            bigLevel = player.MilitaryTitleBigLevel - 1;
            MILITARY_TITLE_CONFIG config = GetMilitaryTitleConfig(bigLevel);
            smallLevel = config.high_level;
        }
    }

    public void Tick(uint delTime) {
        // Once the counter reaches its period, the counter is reset and the cache is rebuilt with
        // the defaults. The defaults include only bag medals and leave out experience medals.
        if (mCounter != null && mCounter.IncCounter(delTime)) {
            mCounter.Reset(false);
            
            // 刷新物品信息
            medals = GetHostMedals();
        }
    }

    public List<UIDataMilitaryMedalQualityFilter> GetMilitaryMedalQualityFilter() {
        // Holds the list loaded in Init, and null before Init.
        return mMilitaryMedalQualityFilter;
    }

   
}
