/*
 * Holds the host player's servant roster and the state built on it: ServantItem objects kept in a
 * list and an id-keyed dictionary, a five-entry summon array limited by SummonLocationNum, shape
 * configs, and the set of activated shape ids. Init fills the roster and the shape list from
 * UIDataUtil. Each ServantItem shows config initial values until it is activated, then shows its
 * own stored fields. Summon and recall requests are built as SUMMON_INFO arrays and sent with
 * UEC2SCmd.CmdSummonServant, while the local summon array changes through SummonServant. Init does
 * not clear first, and AddServantShape appends without checking for repeats, so calling Clear
 * before a second Init keeps the shape list from holding the same shape twice.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UEngine;

/// <summary>
/// 主角随从模块
/// </summary>
public class UEHostServant
{
    /// <summary>
    /// One merged assist attribute, produced by ConvertAddonDicToAssistLst. ParamType is the
    /// addon's integer Type cast to the enum, and Value is copied from the addon when the list is
    /// built. Addon keeps the merged addon so that GetDesc can describe it.
    /// </summary>
    public class AssistParam
    {
        /// <summary>
        /// 属性类型 
        /// </summary>
        public UEServantDef.ServantAssistParamType ParamType;
        /// <summary>
        /// 辅助属性
        /// </summary>
        public UEIvtrServantEquip.ServantAddon Addon;
        /// <summary>
        /// 数值
        /// </summary>
        public int Value;

        /// <summary>
        /// 说明
        /// </summary>
        /// <returns></returns>
        public string GetDesc()
        {
            // ConvertAddonDicToAssistLst creates AssistParam objects only from addons it has found
            // non-null, so this delegate call has an addon to work on.
            return Addon.GetDesc();
        }
    }

    /// <summary>
    /// 随从技能
    /// </summary>
    public class SERVANT_SKILL
    {
        /// <summary>
        /// 随从ID
        /// </summary>
        public uint ServantID;
        /// <summary>
        /// 技能ID
        /// </summary>
        public uint SkillID;
        /// <summary>
        /// 等级
        /// </summary>
        public int Level;
        /// <summary>
        /// 总技能点数
        /// </summary>
        public int TotalPoint;

        public SERVANT_SKILL()
        {
        }

        /// <summary>
        /// 获取随从技能等级
        /// </summary>
        /// <returns></returns>
        public int GetSkillLevel(int specificStar = -1)
        {
            // The level comes from a star count, not from the Level field. It uses specificStar
            // when that is positive, and otherwise the servant's shown star, which is init_star
            // for a servant not yet activated. The result is 0 when there is no host servant or
            // ServantID is not in the roster.
            var servant = UEGlobal.GetHostServant() != null ? UEGlobal.GetHostServant().GetServantItem(ServantID) : null;
            if (servant != null)
                return UEServantUitl.GetSkillLevel(specificStar > 0 ? specificStar : servant.GetShowStarNum());
            return 0;
        }

        /// <summary>
        /// 获取战斗力
        /// </summary>
        public int GetFightPower(int specificStar = -1)
        {
            // Fight power is the skill essence's per-level fight value times the star-based level.
            // For example, a fight value of 120 at skill level 3 gives 360. An unknown skill id
            // gives 0.
            var essence = UEGlobal.GetSkillMan().GetEssence(this.SkillID);
            if (essence != null)
                return essence.GetFightValue() * GetSkillLevel(specificStar);
            return 0;
        }
    }

    /// <summary>
    /// Client-side state of one servant. It holds the config, the activation flag, star, level,
    /// exp, the combat stats and factors, the skill points, and four equip slots. The GetShow*
    /// methods switch between the stored values and config defaults based on Actived.
    /// </summary>
    public class ServantItem
    {
        /// <summary>
        /// Pairs a skill id with the points invested in it. SetSkillPoint keeps at most one entry
        /// per skill id.
        /// </summary>
        public class SkillPoint
        {
            public uint SkillID;
            public int Point;

            public SkillPoint()
            {
            }
        }

        /// <summary>
        /// Reset sets BaseConf to null, so it must run before the config is assigned. Swapping
        /// these two lines would leave every new item without a config.
        /// </summary>
        public ServantItem(SERVANT_CONFIG conf)
        {
            Reset();
            BaseConf = conf;
        }

        /// <summary>
        /// Stays null until the first SetSkillPoint call that finds a config, so readers of
        /// SkillPoints must allow for null.
        /// </summary>
        private List<SkillPoint> mSkillPoints;
        /// <summary>
        /// 技能点
        /// </summary>
        public List<SkillPoint> SkillPoints
        {
            get { return mSkillPoints; }
        }
        /// <summary>
        /// 基础配置
        /// </summary>
        public SERVANT_CONFIG BaseConf { get; private set; }
        /// <summary>
        /// 是否已激活
        /// </summary>
        public bool Actived { get; set; }
        /// <summary>
        /// 星级
        /// </summary>
        public int StarNum { get; set; }
        /// <summary>
        /// 等级
        /// </summary>
        public int Level { get; set; }
        /// <summary>
        /// 经验
        /// </summary>
        public long Exp { get; set; }
        /// <summary>
        /// 战斗力
        /// </summary>
        public int FightPower { get; set; }
        /// <summary>
        /// 攻击力
        /// </summary>
        public int Attack { get; set; }
        /// <summary>
        /// 防御
        /// </summary>
        public int Defence { get; set; }
        /// <summary>
        /// 生命
        /// </summary>
        public int HP { get; set; }
        /// <summary>
        /// 攻击因素
        /// </summary>
        public float AttackFactor { get; set; }
        /// <summary>
        /// 防御因素
        /// </summary>
        public float DefenceFactor { get; set; }
        /// <summary>
        /// 生命因素
        /// </summary>
        public float HpFactor { get; set; }

        /// <summary>
        /// 重置属性
        /// </summary>
        public void Reset()
        {
            // BaseConf has a private setter, so a Reset called after construction leaves the item
            // without a config. After that, GetID returns 0 and the GetShow* fallbacks return 0.
            // Attack, Defence, HP, the skill points and the equips are not touched here.
            BaseConf = null;
            Actived = false;
            StarNum = 0;
            Level = 0;
            Exp = 0;
            FightPower = 0;
            // A neutral factor of 1.0 is what the factor-tier lookups compare against the
            // quality_factor table.
            AttackFactor = 1.0f;
            DefenceFactor = 1.0f;
            HpFactor = 1.0f;
        }

        /// <summary>
        /// 获得随从ID
        /// </summary>
        /// <returns></returns>
        public UInt32 GetID()
        {
            // 0 stands for "no config", so it can be told apart from a real servant id only if no
            // config uses id 0.
            if (BaseConf != null)
                return BaseConf.id;
            return 0;
        }

        /// <summary>
        /// 获得随从技能
        /// </summary>
        /// <param name="skillID"></param>
        /// <returns></returns>
        public SERVANT_CONFIG.SERVANT_SKILL GetSkillConf(UInt32 skillID)
        {
            // Linear search over the config's skill slots. The first slot whose skill_id matches
            // is returned, and the result is null when nothing matches or there is no config.
            if (BaseConf != null)
            {
                for (int i = 0; i < BaseConf.skills.Length; i++)
                {
                    if (BaseConf.skills[i].skill_id == skillID)
                        return BaseConf.skills[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 获得显示的星级
        /// </summary>
        /// <returns></returns>
        public int GetShowStarNum()
        {
            // An activated servant shows its own star. Otherwise the config's init_star is shown,
            // so the roster can display unowned servants at their starting grade. The same pattern
            // drives GetShowAttack, GetShowDefence and GetShowHP.
            if (Actived)
                return StarNum;
            else
            {
                if (BaseConf != null)
                    return BaseConf.init_star;
            }
            return 0;
        }

        /// <summary>
        /// 获得显示的攻击
        /// </summary>
        /// <returns></returns>
        public int GetShowAttack()
        {
            if (Actived)
                return Attack;
            else
            {
                if (BaseConf != null)
                    return BaseConf.init_attack;
            }
            return 0;
        }

        /// <summary>
        /// 获取攻击因素等阶
        /// </summary>
        public int GetAttackFactorLv()
        {
            // The tier is the index of the first threshold that is not below the factor. The
            // result reads as a tier only if quality_factor rises. For example, with {1.0, 1.2,
            // 1.5}, a factor of 1.0 gives 0, 1.3 gives 2, and 1.6 is above every entry and gives
            // the table length, 3. Without a config the result is 0.
            var config = UEDataUtil.GetServantRefineConfig();
            if (config != null)
            {
                for (int i = 0; i < config.quality_factor.Length; i++)
                {
                    if(AttackFactor <= config.quality_factor[i])
                    {
                        return i;
                    }
                }

                return config.quality_factor.Length;
            }

            return 0;
        }

        /// <summary>
        /// 获得显示的防御
        /// </summary>
        /// <returns></returns>
        public int GetShowDefence()
        {
            if (Actived)
                return Defence;
            else
            {
                if (BaseConf != null)
                    return BaseConf.init_defense;
            }
            return 0;
        }

        /// <summary>
        /// 获取防御因素等阶
        /// </summary>
        public int GetDefenceFactorLv()
        {
            // The same tier lookup as GetAttackFactorLv, applied to DefenceFactor.
            var config = UEDataUtil.GetServantRefineConfig();
            if (config != null)
            {
                for (int i = 0; i < config.quality_factor.Length; i++)
                {
                    if (DefenceFactor <= config.quality_factor[i])
                    {
                        return i;
                    }
                }

                return config.quality_factor.Length;
            }

            return 0;
        }

        /// <summary>
        /// 获得显示的生命
        /// </summary>
        /// <returns></returns>
        public int GetShowHP()
        {
            if (Actived)
                return HP;
            else
            {
                if (BaseConf != null)
                    return BaseConf.init_hp;
            }
            return 0;
        }

        /// <summary>
        /// 获取血量因素等阶
        /// </summary>
        public int GetHpFactorLv()
        {
            // The same tier lookup as GetAttackFactorLv, applied to HpFactor.
            var config = UEDataUtil.GetServantRefineConfig();
            if (config != null)
            {
                for (int i = 0; i < config.quality_factor.Length; i++)
                {
                    if (HpFactor <= config.quality_factor[i])
                    {
                        return i;
                    }
                }

                return config.quality_factor.Length;
            }

            return 0;
        }

        /// <summary>
        /// 获得显示的战斗力
        /// </summary>
        /// <returns></returns>
        public int GetShowFightPower()
        {
            // An activated servant reports the stored FightPower. An unactivated one gets an
            // estimate. Its skill fight power is summed from GetServantSkillList, where skill
            // levels follow the shown star. Attack, defence and HP are computed from the config's
            // initial values and growth at the default rate factor, the shown level and the shown
            // star. UEServantUitl.GetServantItemFightPower then combines the four numbers. This
            // path reads BaseConf without a null check.
            if (Actived)
                return FightPower;
            else
            {
                // GetServantSkillList returns null when the servant has no shown skill points or
                // the common config is missing. The skill share then stays 0.
                List<UEHostServant.SERVANT_SKILL> skillList = UEGlobal.GetHostServant().GetServantSkillList(GetID());
                int skillFightValue = 0;
                if (skillList != null)
                {
                    for (int i = 0; i < skillList.Count; i++)
                    {
                        skillFightValue += skillList[i].GetFightPower();
                    }
                }
                // On this branch GetShowLevel is 1 and GetShowStarNum is init_star, so all three
                // stats are the values at level 1 and the initial star.
                int valueAtk = UEServantUitl.GetServantItemProp(BaseConf.init_attack, UEServantUitl.DefaultRateFactor, BaseConf.attack_grow, GetShowLevel(), GetShowStarNum());
                int valueDef = UEServantUitl.GetServantItemProp(BaseConf.init_defense, UEServantUitl.DefaultRateFactor, BaseConf.defense_grow, GetShowLevel(), GetShowStarNum());
                int valueHp = UEServantUitl.GetServantItemProp(BaseConf.init_hp, UEServantUitl.DefaultRateFactor, BaseConf.hp_grow, GetShowLevel(), GetShowStarNum());
                return UEServantUitl.GetServantItemFightPower(skillFightValue, valueAtk, valueDef, valueHp);
            }
        }

        /// <summary>
        /// 获得显示的等级
        /// </summary>
        /// <returns></returns>
        public int GetShowLevel()
        {
            // An unactivated servant always shows level 1, which GetShowFightPower relies on for
            // its estimate.
            if (Actived)
            {
                return Level;
            }
            else
                return 1;
        }

        /// <summary>
        /// 获得显示的技能点数
        /// </summary>
        /// <returns></returns>
        public List<SkillPoint> GetShowSkillPoints()
        {
            // An activated servant returns the live mSkillPoints list, which can be null before
            // any SetSkillPoint call, and edits to it change the item. An unactivated servant gets
            // a new list, built on every call, of the config skills with a positive id at their
            // init_point. Without a config the result is null.
            if (Actived)
                return mSkillPoints;
            else
            {
                if (BaseConf != null)
                {
                    var pointList = new List<SkillPoint>();
                    for (int i = 0; i < BaseConf.skills.Length; i++)
                    {
                        if (BaseConf.skills[i].skill_id > 0)
                        {
                            var point = new SkillPoint
                            {
                                SkillID = BaseConf.skills[i].skill_id, 
                                Point = BaseConf.skills[i].init_point
                            };
                            pointList.Add(point);
                        }
                    }
                    return pointList;
                }
            }
            return null;
        }

        /// <summary>
        /// 增加经验
        /// </summary>
        /// <param name="expadd"></param>
        public void AddExp(long expadd)
        {
            // Exp is only accumulated here. No level-up happens, so Exp can exceed GetMaxLevelExp
            // until Level is changed elsewhere. A negative argument lowers it.
            this.Exp += expadd;
        }

        /// <summary>
        /// 设置技能点数
        /// </summary>
        /// <param name="skill"></param>
        /// <param name="point"></param>
        public void SetSkillPoint(uint skill, int point)
        {
            // Calls are ignored until a config exists. The list is created on first use, an entry
            // for the skill id is found or appended, and its Point is overwritten, not added to.
            // For example, SetSkillPoint(7, 3) followed by SetSkillPoint(7, 5) leaves one entry
            // for skill 7 with 5 points.
            if (BaseConf == null)
                return;
            if (mSkillPoints == null)
                mSkillPoints = new List<SkillPoint>();
            SkillPoint skillPoint = null;
            for (int i = 0; i < mSkillPoints.Count; i++)
            {
                if (mSkillPoints[i].SkillID == skill)
                {
                    skillPoint = mSkillPoints[i];
                    break;
                }
            }
            if (skillPoint == null)
            {
                skillPoint = new SkillPoint();
                skillPoint.SkillID = skill;
                mSkillPoints.Add(skillPoint);
            }
            skillPoint.Point = point;
        }

        /// <summary>
        /// 获取一个点数技能
        /// </summary>
        /// <param name="skill"></param>
        public SkillPoint GetSkillPoint(uint skill)
        {
            // The result is null both when no point has ever been set and when the skill id has no
            // entry.
            SkillPoint ret = null;
            if (mSkillPoints == null)
                return ret;
            for (int i = 0; i < mSkillPoints.Count; i++)
            {
                if (mSkillPoints[i].SkillID == skill)
                {
                    ret = mSkillPoints[i];
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// 获取图标名字
        /// </summary>
        /// <returns></returns>
        public string GetIcon()
        {
            if (BaseConf != null)
            {
                // UIUtility.GetIconName turns the config's icon_path into the name the UI loads.
                return UIUtility.GetIconName(BaseConf.icon_path);
            }

            return null;
        }

        /// <summary>
        /// 获取名字
        /// </summary>
        /// <returns></returns>
        public string GetName()
        {
            if (BaseConf != null)
            {
                return BaseConf.name;
            }

            return null;
        }

        /// <summary>
        /// 获取随从槽位，未在槽位则返回-1
        /// </summary>
        public int GetSummonSlot()
        {
            // Scans the five summon positions through GetSummonServant, which returns null for
            // positions at or beyond SummonLocationNum, so only open slots can match. Servants are
            // matched by config id, not by reference. The result is -1 without a host servant or
            // without a match.
            if (UEGlobal.GetHostServant() != null)
            {
                ServantItem servantItem = null;
                for (int i = 0; i < 5; i++)
                {
                    servantItem = UEGlobal.GetHostServant().GetSummonServant(i);
                    if (servantItem != null)
                    {
                        if (servantItem.BaseConf != null && BaseConf != null && servantItem.BaseConf.id == BaseConf.id)
                        {
                            return i;
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// 随从是否已经召唤
        /// </summary>
        public bool IsSummoned()
        {
            // Both conditions are needed: a servant must be activated and also sit in an open
            // summon slot.
            return Actived && GetSummonSlot() >= 0;
        }

        /// <summary>
        /// 获取当前拥有的升星石头数量
        /// </summary>
        public int GetCurStoneCount()
        {
            int num = 0;
            if (BaseConf != null && UEGlobal.GetHostPackSet() != null)
            {
                // The stone count comes from the host pack set for this servant's configured
                // stone_id. Without a config or a pack set the result is 0.
                return UEGlobal.GetHostPackSet().GetItemNum(BaseConf.stone_id, true);
            }
            return num;
        }

        /// <summary>
        /// 是否能激活
        /// </summary>
        public bool CanActive()
        {
            // Activation requires the servant to be unactivated and the owned stones to reach the
            // activation cost. For an unactivated servant, that cost is the summed cost up to its
            // initial star (see GetUpgradeCostStoneCount).
            if (!Actived && GetCurStoneCount() >= GetUpgradeCostStoneCount())
                return true;
            return false;
        }

        /// <summary>
        /// 是否可以升星
        /// </summary>
        /// <returns></returns>
        private bool CanStarUpgrade()
        {
            // A cost of -1 means the star table has no entry for the current star. Together with
            // the five-star cap, this decides whether another star step exists at all.
            return GetUpgradeCostStoneCount() != -1 && !IsUpgradeStarToMax();
        }

        /// <summary>
        /// 是否升至星级最大
        /// </summary>
        public bool IsUpgradeStarToMax()
        {
            // The cap of 5 is fixed here and does not depend on the length of the star_conf table.
            return StarNum >= 5;
        }

        /// <summary>
        /// 是否可以升星
        /// </summary>
        /// <returns></returns>
        public bool CanUpgrade()
        {
            // Star upgrade needs an activated servant, a next star step, and enough stones for
            // that step's cost.
            if (Actived && CanStarUpgrade() && GetCurStoneCount() >= GetUpgradeCostStoneCount())
                return true;
            return false;
        }

        /// <summary>
        /// 获取升星消耗的石头个数
        /// </summary>
        /// <returns>-1 表示达到最大级</returns>
        public int GetUpgradeCostStoneCount()
        {
            // For an activated servant the cost is star_conf[StarNum], the price of the next star.
            // For an unactivated one it is the sum of star_conf[0..init_star-1], the stones needed
            // to reach the initial star. For example, with costs {10, 20, 30} and init_star 2 the
            // result is 10 + 20 = 30, and an activated servant at star 2 pays 30. The result is -1
            // without the common config, or when the index falls outside the table, as it does for
            // init_star 0.
            var conf = UEDataUtil.GetServantCommonConfig();
            if (conf != null)
            {
                if (Actived)
                {
                    if (conf.star_conf != null && StarNum >= 0 && StarNum < conf.star_conf.Length)
                        return conf.star_conf[StarNum].cost_stone_num;
                }
                else
                {
                    int index = 0;
                    if (BaseConf != null)
                    {
                        index = BaseConf.init_star - 1;
                    }
                    if (conf.star_conf != null && index >= 0 && index < conf.star_conf.Length)
                    {
                        var totalCost = 0;
                        for (int i = 0; i <= index; i++)
                        {
                            totalCost += conf.star_conf[i].cost_stone_num;
                        }
                        return totalCost;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// 获取最大等级
        /// </summary>
        public int GetMaxLevel()
        {
            // The level cap is the lower of the host player's level and the number of entries in
            // need_exp. For example, a player at level 45 with a 60-entry table caps at 45.
            // Without the config the result is -1.
            var conf = UEDataUtil.GetServantLevelExpConfig();
            if (conf != null)
            {
                return Mathf.Min(UEGlobal.GetHostPlayerLevel(), conf.need_exp.Length);
            }
            return -1;
        }

        /// <summary>
        /// 获取当前等级升级经验
        /// </summary>
        public long GetMaxLevelExp()
        {
            // need_exp is indexed by the current Level, so the entry at that index is the exp
            // needed at this level. For example, Level 3 reads need_exp[3]. An index outside the
            // table, or a missing config, gives -1.
            var conf = UEDataUtil.GetServantLevelExpConfig();
            if (conf != null)
            {
                var levelIndex = this.Level;
                if (conf.need_exp != null && levelIndex >= 0 && levelIndex < conf.need_exp.Length)
                {
                    return conf.need_exp[levelIndex];
                }
            }
            return -1;
        }

        /// <summary>
        /// Filled once by GetInitServantSkills and never rebuilt. BaseConf is set only in the
        /// constructor, so the cache matches the config for the item's lifetime.
        /// </summary>
        private List<SERVANT_CONFIG.SERVANT_SKILL> mInitServantSkills;

        /// <summary>
        /// 获取初始技能
        /// </summary>
        public List<SERVANT_CONFIG.SERVANT_SKILL> GetInitServantSkills()
        {
            // Built on the first call from the config skills with a positive id. Later calls
            // return the same list object, so callers that modify it change what later calls see.
            if (mInitServantSkills == null)
            {
                mInitServantSkills = new List<SERVANT_CONFIG.SERVANT_SKILL>();
                if (BaseConf != null && BaseConf.skills != null)
                {
                    for (int i = 0; i < BaseConf.skills.Length; i++)
                    {
                        if (BaseConf.skills[i].skill_id > 0)
                        {
                            mInitServantSkills.Add(BaseConf.skills[i]);
                        }
                    }
                }
            }
            return mInitServantSkills;
        }

        /// <summary>
        /// 是否满足解锁Shape的随从条件
        /// </summary>
        public bool IsMeetUnlockShapeRequire(SERVANT_SHAPE_CONFIG.SERVANT_REQ req)
        {
            // The shape requirement is met only when the servant is activated and both its star
            // and its level reach the required values.
            return Actived && StarNum >= req.req_servant_star && Level >= req.req_servant_level;
        }

        /// <summary>
        /// 创建
        /// </summary>
        /// <param name="tid"></param>
        /// <returns></returns>
        public static ServantItem CreateServantItem(uint tid)
        {
            DATA_TYPE type = DATA_TYPE.DATA;
            // GetData looks the id up in the config id space. The as-cast makes a record of any
            // other type come back as null, so the factory returns null for ids that are not
            // servant configs.
            SERVANT_CONFIG conf = UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out type) as SERVANT_CONFIG;
            if (conf == null)
                return null;
            var item = new ServantItem(conf);
            return item;
        }

        /// <summary>
        /// 是否显示升级红点
        /// </summary>
        public bool CanShowUpgradeRedPoint()
        {
            // The upgrade red point needs an activated, summoned servant. It also needs the
            // servant's level to be below the player level minus ServantLevelDiff. For example,
            // with a player at 50 and a diff of 5, level 44 passes and level 45 does not. Finally,
            // the exp from all owned exp stones must cover the rest of the current level. With
            // need_exp[Level] of 1000 and an Exp of 700, the stones must give at least 300.
            if (!Actived)
                return false;

            if (!IsSummoned())
                return false;

            var roleConf = UEGlobal.GetClientSpecialConf();
            if (roleConf != null && this.Level >= UEGlobal.GetHostPlayerLevel() - roleConf.ServantLevelDiff)
                return false;

            if (this.GetExpStoneAllExp() < this.GetMaxLevelExp() - this.Exp)
                return false;

            return true;
        }

        /// <summary>
        /// 检测是否能植入相应部位装备
        /// </summary>
        public bool CanShowEquipInlayRedPoint()
        {
            // True as soon as one equip slot is empty and a matching equip sits in the minion
            // pack.
            for (int slotIdx = 0; slotIdx < Equips.Length; slotIdx++)
            {
                if (CheckCanInlay(slotIdx))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 检测是否能穿戴装备
        /// </summary>
        /// <param name="slot">穿戴部位</param>
        public bool CheckCanInlay(int slot)
        {
            // A servant whose config has no assist skill cannot take equips, so no slot qualifies.
            if (GetInitAssistSkill() == null)
                return false;

            if (slot >= this.Equips.Length || slot < 0)
                return false;

            // Only empty slots are inlay candidates; an occupied slot is handled by the upgrade
            // check.
            if (Equips[slot] != null)
                return false;

            UEHostServant host = UEGlobal.GetHostServant();
            if (host == null)
                return false;

            // The slot index doubles as the ServantEquipMask value. GetHostServantEquip(false,
            // mask) already keeps only non-piece equips of that mask, so the loop below succeeds
            // when that list is non-empty.
            var equips = host.GetHostServantEquip(false, (UEServantDef.ServantEquipMask)slot);
            for (int i = 0; i < equips.Count; i++)
            {
                // 类型相同的装备可以植入
                if (equips[i].ServantEquip.EquipMask == slot)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 是否显示具体部位升级红点
        /// </summary>
        public bool CanShowEquipUpgradeRedPoint()
        {
            // True as soon as one worn equip can be upgraded with the materials on hand. The
            // notification flag stays off, so this check never shows a message.
            for (int slotIdx = 0; slotIdx < Equips.Length; slotIdx++)
            {
                if (CheckCanUpgradeEquip(slotIdx, false))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Checks that a slot holds an equip below max level, with both an upgrade config and
        /// upgrade info. It then counts the upgrade material across every pack type except the
        /// equipment pack, and compares the count with upgrade_item_num. The notification is shown
        /// only when the material falls short and notify is true.
        /// </summary>
        public bool CheckCanUpgradeEquip(int slot, bool notify = false)
        {
            if (GetInitAssistSkill() == null)
                return false;

            if (slot >= this.Equips.Length || slot < 0)
                return false;

            if (Equips[slot] == null)
                return false;

            if (Equips[slot].IsMaxLevel())
                return false;

            UEIvtrServantEquip equip = Equips[slot];
            var upCfg = equip.GetUpgradeConfig();
            if (upCfg == null)
                return false;
            var upInfo = equip.GetCurUpgradeInfo();
            if (upInfo == null)
                return false;

            var packSet = UEGlobal.GetHostPackSet();
            if (packSet == null)
                return false;

            UInt32 need_item_id = upCfg.upgrade_item_id;
            int need_item_num = upInfo.upgrade_item_num;

            int curNum = 0;

            // Walks the IVTR_TYPE values from IVTR_NORMAL_PACK up to IVTR_TYPE_COUNT, so the pack
            // set searched depends on the enum's order. The worn equipment pack is left out.
            for (IVTR_TYPE type = IVTR_TYPE.IVTR_NORMAL_PACK; type < IVTR_TYPE.IVTR_TYPE_COUNT; type++)
            {
                if (type == IVTR_TYPE.IVTR_EQUIPMENT)
                {
                    continue;
                }

                var pack = UEGlobal.GetHostPack(type);
                if (pack != null)
                {
                    for (int i = 0; i < pack.GetSize(); i++)
                    {
                        UEIvtrItem ivtrItem = pack.GetItem(i, false);
                        // Only items with reinforce level 0 count, and each matching pack slot
                        // adds one no matter how many items it holds.
                        if (ivtrItem != null && ivtrItem.Tid == upCfg.upgrade_item_id && ivtrItem.GetReinforceLv() == 0)
                        {
                            curNum++;
                        }
                    }
                }
            }

            if (curNum < need_item_num)
            {
                if (notify)
                {
                    UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_EQUIP_NOT_ENOUGH_MATERIAL"), DlgTipMan.MessageType.ERROR);
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// 获取随从经验石经验计算
        /// </summary>
        /// <returns></returns>
        private int GetExpStoneAllExp()
        {
            // The total exp obtainable from owned exp stones is the sum, over each stone type, of
            // owned count times that type's exp. For example, 3 stones giving 100 and 2 giving 500
            // total 1300. The sum is an int.
            int num = 0;

            for (UEServantDef.ExpStoneType eT = UEServantDef.ExpStoneType.Stone1; eT < UEServantDef.ExpStoneType.StoneTypeCount; eT++)
            {
                var tid = UEServantUitl.GetServantExpStoneID(eT);
                var n = UEGlobal.GetHostPackSet() != null ? UEGlobal.GetHostPackSet().GetItemNum(tid, true) : 0;
                num += n * UEServantUitl.GetAddExp(eT);
            }
            return num;
        }

        #region Server 随从属性 佩戴装备

        /// <summary>
        /// 随从装备
        /// </summary>
        private UEIvtrServantEquip[] mEquips = new UEIvtrServantEquip[4];
        /// <summary>
        /// Exposes the slot array itself. Assigning a new array replaces the slots, and every slot
        /// loop in this class uses the array's Length, so a different length changes how many slots
        /// the checks cover.
        /// </summary>
        public UEIvtrServantEquip[] Equips
        {
            get { return this.mEquips; }
            set { this.mEquips = value; }
        }

        /// <summary>
        /// The result is non-null only when the config carries an assist skill with a positive id.
        /// The equip inlay and upgrade checks use this as their gate.
        /// </summary>
        public SERVANT_CONFIG.SERVANT_SKILL GetInitAssistSkill()
        {
            if (BaseConf != null && BaseConf.assist_skill != null && BaseConf.assist_skill.skill_id > 0)
            {
                return BaseConf.assist_skill;
            }

            return null;
        }

        /// <summary>
        /// Assisting needs every equip slot filled. A single empty slot makes this false.
        /// </summary>
        public bool CanAssist()
        {
            for (int i = 0;i < this.mEquips.Length;++i)
            {
                if (mEquips[i] == null)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region 辅助属性加成
        /// <summary>
        /// Scratch map from addon Type to a merged addon clone, rebuilt on each GetAssistParam
        /// call.
        /// </summary>
        private Dictionary<int, UEIvtrServantEquip.ServantAddon> mAddonDic = new Dictionary<int, UEIvtrServantEquip.ServantAddon>();
        /// <summary>
        /// Scratch map from suit id to the suit addons whose piece requirement is met, filled from
        /// the first worn piece of each suit.
        /// </summary>
        private Dictionary<uint,List<UEIvtrServantEquip.SuitAddon>> mSuitDic = new Dictionary<uint, List<UEIvtrServantEquip.SuitAddon>>();
        /// <summary>
        /// Addon types in first-seen order. Dictionary enumeration order is not used, so this list
        /// fixes the order of the result.
        /// </summary>
        private List<int> mAddonTypeList = new List<int>();
        /// <summary>
        /// Suit ids in first-seen order, so suit bonuses are merged in equip-slot order.
        /// </summary>
        private List<uint> mSuitIdLst = new List<uint>();

        /// <summary>
        /// The four scratch collections persist on the item, so they are cleared before each
        /// rebuild. The steps then run in a fixed order. Base addons go in first. Active suit
        /// addons are collected next, then merged into the same map, so types that only suits grant
        /// come after the base types. The result is then converted to a list.
        /// </summary>
        public List<UEHostServant.AssistParam> GetAssistParam()
        {
            this.mAddonDic.Clear();
            this.mSuitDic.Clear();
            this.mAddonTypeList.Clear();
            this.mSuitIdLst.Clear();
            this.AddEqiupAddonToAddonDic();
            this.AddSuitAddonToSuitDic();
            this.AddSuitDicToAddonDic();
            return this.ConvertAddonDicToAssistLst();
        }

        /// <summary>
        /// The first addon of each type is cloned before it is stored, so later Add calls merge
        /// into the clone rather than into the equip's own addon object. Empty slots and equips
        /// without addons are skipped.
        /// </summary>
        private void AddEqiupAddonToAddonDic()
        {
            //加基础属性
            for (int i = 0; i < this.mEquips.Length; i++)
            {

                if (this.mEquips[i] == null)
                {
                    continue;
                }
                if (this.mEquips[i].ServantAddons != null)
                {
                    for (int j = 0; j < this.mEquips[i].ServantAddons.Count; j++)
                    {
                        UEIvtrServantEquip.ServantAddon addon = null;
                        this.mAddonDic.TryGetValue(this.mEquips[i].ServantAddons[j].Type, out addon);
                        if (addon == null)
                        {
                            addon = this.mEquips[i].ServantAddons[j].Clone();
                            this.mAddonDic.Add(this.mEquips[i].ServantAddons[j].Type, addon);
                            this.mAddonTypeList.Add(this.mEquips[i].ServantAddons[j].Type);
                        }
                        else
                        {
                            addon.Add(this.mEquips[i].ServantAddons[j]);
                        }
                    }
                }
            }   
        }

        /// <summary>
        /// For each worn equip with suit addons, counts the worn pieces sharing its SuitId and
        /// keeps the suit addons whose ActiveNeedNum is within that count. For example, with three
        /// pieces of one suit and suit addons needing 2 and 4 pieces, only the 2-piece addon is
        /// kept. Once a suit id is in the map, later pieces of that suit are skipped, so the addon
        /// list comes from the lowest-indexed piece.
        /// </summary>
        private void AddSuitAddonToSuitDic()
        {
            //加套装属性
            for (int i = 0; i < this.mEquips.Length; i++)
            {
                if (this.mEquips[i] == null)
                {
                    continue;
                }

                if (this.mEquips[i].SuitAddons != null)
                {
                    int num = 1;
                    // num counts the worn pieces of the same suit, this one included, and is
                    // compared with ActiveNeedNum.
                    for (int j = 0; j < this.mEquips.Length; j++)
                    {
                        if (i == j)
                        {
                            continue;
                        }
                        // The count compares SuitId only, so a worn piece without SuitAddons still
                        // counts toward another piece's suit.
                        if (this.mEquips[j] != null && this.mEquips[j].SuitId == this.mEquips[i].SuitId)
                        {
                            num++;
                        }
                    }

                    List<UEIvtrServantEquip.SuitAddon> suitAddonLst = null;
                    this.mSuitDic.TryGetValue(this.mEquips[i].SuitId, out suitAddonLst);
                    if (suitAddonLst == null)
                    {
                        suitAddonLst = new List<UEIvtrServantEquip.SuitAddon>();
                        for (int k = 0; k < this.mEquips[i].SuitAddons.Count; k++)
                        {
                            if (this.mEquips[i].SuitAddons[k].ActiveNeedNum <= num)
                            {
                                suitAddonLst.Add(this.mEquips[i].SuitAddons[k]);
                            }
                        }

                        this.mSuitDic.Add(this.mEquips[i].SuitId, suitAddonLst);
                        this.mSuitIdLst.Add(this.mEquips[i].SuitId);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the kept suit addons into the per-type map, in suit-id order. Types not yet seen
        /// are cloned and recorded in mAddonTypeList. Types already present are merged with Add
        /// into the existing clone, so the suit's own addon objects stay unchanged.
        /// </summary>
        private void AddSuitDicToAddonDic()
        {
            for (int i = 0; i < this.mSuitIdLst.Count; ++i)
            {
                List<UEIvtrServantEquip.SuitAddon> suitAddonLst = null;
                this.mSuitDic.TryGetValue(this.mSuitIdLst[i], out suitAddonLst);
                if (suitAddonLst != null)
                {
                    for (int j = 0; j < suitAddonLst.Count; j++)
                    {
                        if (suitAddonLst[j] != null)
                        {
                            UEIvtrServantEquip.ServantAddon addon = null;
                            this.mAddonDic.TryGetValue(suitAddonLst[j].Addon.Type, out addon);
                            if (addon == null)
                            {
                                addon = suitAddonLst[j].Addon.Clone();
                                this.mAddonDic.Add(suitAddonLst[j].Addon.Type, addon);
                                this.mAddonTypeList.Add(suitAddonLst[j].Addon.Type);
                            }
                            else
                            {
                                addon.Add(suitAddonLst[j].Addon);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Output order follows mAddonTypeList, with the base equip types first in slot order, then
        /// the types only suits supply. Each AssistParam references its merged clone, and the next
        /// GetAssistParam call builds new clones instead of changing these.
        /// </summary>
        private List<UEHostServant.AssistParam> ConvertAddonDicToAssistLst()
        {
            List<UEHostServant.AssistParam> paramLst = new List<UEHostServant.AssistParam>();
            for (int i = 0; i < this.mAddonTypeList.Count; ++i)
            {
                UEIvtrServantEquip.ServantAddon addon = null;
                this.mAddonDic.TryGetValue(this.mAddonTypeList[i], out addon);
                if (addon != null)
                {
                    var param = new UEHostServant.AssistParam();
                    param.ParamType = (UEServantDef.ServantAssistParamType)addon.Type;
                    param.Value = addon.Value;
                    param.Addon = addon;
                    paramLst.Add(param);
                }
            }

            return paramLst;
        }
        #endregion
    }

    /// <summary>
    /// A minion-pack equip offered for selection. Index is the pack slot, count is that slot's item
    /// number, and isCheck starts false.
    /// </summary>
    public class ServantEquipSelectInfo
    {
        public UEIvtrServantEquip ServantEquip;
        public int count;
        public bool isCheck;
        public int Index;
    }

    #region DataMembers

    /// <summary>
    /// The list and the dictionary hold the same ServantItem objects. The list order is rearranged
    /// by SortItemList, while the dictionary serves id lookups.
    /// </summary>
    private List<ServantItem> mLstServantItem;
    private Dictionary<uint, ServantItem> mDictServantItem;
    /// <summary>
    /// Five summon positions. Only indexes below SummonLocationNum are open, and several methods
    /// cap at 5 to match this length.
    /// </summary>
    private ServantItem[] mArrSummonServant;
    private List<SERVANT_SHAPE_CONFIG> mLstServantShape;
    /// <summary>
    /// Used as a set of activated shape ids; the stored bool is never read.
    /// </summary>
    private Dictionary<uint, bool> mDictActiveShape;

    #endregion

    #region Create & Init

    /// <summary>
    /// The summon array length of 5 here matches the constant 5 used by the slot checks and red
    /// points.
    /// </summary>
    public UEHostServant()
    {
        mLstServantItem = new List<ServantItem>();
        mDictServantItem = new Dictionary<uint, ServantItem>();
        mArrSummonServant = new ServantItem[5];
        mLstServantShape = new List<SERVANT_SHAPE_CONFIG>();
        mDictActiveShape = new Dictionary<uint, bool>();
    }

    /// <summary>
    /// Empties the roster, the summon slots, the shapes and the activations, and resets the sort
    /// type. SummonLocationNum and mRequireServantsCache keep their values.
    /// </summary>
    public void Clear()
    {
        mLstServantItem.Clear();
        mDictServantItem.Clear();
        for (int i = 0; i < mArrSummonServant.Length; i++)
        {
            mArrSummonServant[i] = null;
        }
        CurSortType = UEServantDef.SORT_TYPE.SORT_NULL;
        mLstServantShape.Clear();
        mDictActiveShape.Clear();
    }

    /// <summary>
    /// Both source lists are fetched before anything is added. A missing shape list therefore
    /// returns false with the roster left as it was.
    /// </summary>
    public bool Init()
    {
        var lstServantItem = UIDataUtil.GetLstServantItem();
        if (lstServantItem == null)
            return false;
        var lstServantShape = UIDataUtil.GetLstServantShape();
        if (lstServantShape == null)
            return false;
        for (int i = 0; i < lstServantItem.Count; i++)
        {
            // AddServantItem skips ids already in the dictionary, so repeated ids in the source
            // list add one item.
            AddServantItem(lstServantItem[i].tid);
        }
        for (int i = 0; i < lstServantShape.Count; i++)
        {
            AddServantShape(lstServantShape[i].tid);
        }
        return true;
    }
    #endregion

    #region Access

    /// <summary>
    /// Returns null for an id not in the roster.
    /// </summary>
    public ServantItem GetServantItem(uint tid)
    {
        ServantItem item = null;
        mDictServantItem.TryGetValue(tid, out item);
        return item;
    }

    /// <summary>
    /// The live list, whose order reflects the last SortItemList call.
    /// </summary>
    public List<ServantItem> LstServantItem
    {
        get { return mLstServantItem; }
    }
    /// <summary>
    /// 召唤位置总数
    /// </summary>
    public int SummonLocationNum { get; set; }
    /// <summary>
    /// 随从进化数据
    /// </summary>
    public List<SERVANT_SHAPE_CONFIG> LstServantShape
    {
        get { return mLstServantShape; }
    }
    public ServantItem[] ArrSummonedServant
    {
        get { return mArrSummonServant; }
    }

    public UEServantDef.SORT_TYPE CurSortType { get; set; }

    /// <summary>
    /// isInCollection picks between two families of comparers. In the collection view, SORT_NULL
    /// and SORT_BY_STAR become SORT_BY_DEFAULT. In the summon view, SORT_NULL and SORT_BY_DEFAULT
    /// become SORT_BY_STAR. The remapped type is stored in CurSortType. For example,
    /// SortItemList(SORT_NULL) sorts with ServantItemStarNumCampareForSummon and leaves CurSortType
    /// at SORT_BY_STAR.
    /// </summary>
    public void SortItemList(UEServantDef.SORT_TYPE sorttype, bool isInCollection = false)
    {
        if (isInCollection)
        {
            if (sorttype == UEServantDef.SORT_TYPE.SORT_NULL || sorttype == UEServantDef.SORT_TYPE.SORT_BY_STAR)
            {
                sorttype = UEServantDef.SORT_TYPE.SORT_BY_DEFAULT;
            }
            switch (sorttype)
            {
                case UEServantDef.SORT_TYPE.SORT_BY_DEFAULT:
                    // List.Sort is not stable, so servants that compare equal may change places
                    // between sorts.
                    mLstServantItem.Sort(UEServantUitl.ServantItemDefaultCampare);
                    break;
                case UEServantDef.SORT_TYPE.SORT_BY_STAR:
                    mLstServantItem.Sort(UEServantUitl.ServantItemStarNumCampare);
                    break;
                case UEServantDef.SORT_TYPE.SORT_BY_FIGHTPOWER:
                    mLstServantItem.Sort(UEServantUitl.ServantItemFightPowerCampare);
                    break;
                case UEServantDef.SORT_TYPE.SORT_BY_ATTACK:
                    mLstServantItem.Sort(UEServantUitl.ServantItemAttackCampare);
                    break;
                case UEServantDef.SORT_TYPE.SORT_BY_DEFENCE:
                    mLstServantItem.Sort(UEServantUitl.ServantItemDefenceCampare);
                    break;
                case UEServantDef.SORT_TYPE.SORT_BY_HP:
                    mLstServantItem.Sort(UEServantUitl.ServantItemHPCampare);
                    break;
                default:
                    break;
            }
        }
        else
        {
            if (sorttype == UEServantDef.SORT_TYPE.SORT_NULL || sorttype == UEServantDef.SORT_TYPE.SORT_BY_DEFAULT)
            {
                sorttype = UEServantDef.SORT_TYPE.SORT_BY_STAR;
            }
            switch (sorttype)
            {
                case UEServantDef.SORT_TYPE.SORT_BY_DEFAULT:
                    mLstServantItem.Sort(UEServantUitl.ServantItemAttackCampareForSummon);
                    break;
                case UEServantDef.SORT_TYPE.SORT_BY_STAR:
                    mLstServantItem.Sort(UEServantUitl.ServantItemStarNumCampareForSummon);
                    break;
                case UEServantDef.SORT_TYPE.SORT_BY_FIGHTPOWER:
                    mLstServantItem.Sort(UEServantUitl.ServantItemFightPowerCampareForSummon);
                    break;
                case UEServantDef.SORT_TYPE.SORT_BY_ATTACK:
                    mLstServantItem.Sort(UEServantUitl.ServantItemAttackCampareForSummon);
                    break;
                case UEServantDef.SORT_TYPE.SORT_BY_DEFENCE:
                    mLstServantItem.Sort(UEServantUitl.ServantItemDefenceCampareForSummon);
                    break;
                case UEServantDef.SORT_TYPE.SORT_BY_HP:
                    mLstServantItem.Sort(UEServantUitl.ServantItemHPCampareForSummon);
                    break;
                default:
                    break;
            }
        }

        CurSortType = sorttype;
    }

    public void SummonServant(uint tid, int idx)
    {
        // An index outside the open range, such as -1 or anything at or above
        // min(SummonLocationNum, 5), is treated as a recall. It clears the open slot currently
        // holding tid, if there is one. For example, with 3 open slots, both SummonServant(id, -1)
        // and SummonServant(id, 3) remove id from its slot.
        if (idx < 0 || idx >= Mathf.Min(SummonLocationNum, 5))
        {
            int slot = GetSummonIndex(tid);
            if (slot >= 0 && slot < Mathf.Min(SummonLocationNum, 5))
                mArrSummonServant[slot] = null;
            return;
        }
        ServantItem item = GetServantItem(tid);
        if (item == null)
        {
            // An unknown tid is logged, and the slots stay as they were.
            BelraVex.UELogMan.LogError("Summon Servant Error! Cannot find:" + tid, BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }
        // The placement does not clear another slot that already holds the same servant.
        mArrSummonServant[idx] = item;
    }

    /// <summary>
    /// 获得空位
    /// </summary>
    /// <returns>-1 表示没有空位</returns>
    public int GetFreeSummonSlot()
    {
        // Returns the first empty slot below SummonLocationNum, or -1 when every open slot is
        // filled.
        for (int i = 0; i < mArrSummonServant.Length; i++)
        {
            if (mArrSummonServant[i] == null && i < SummonLocationNum)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Returns null for negative, locked or out-of-array indexes, so callers can probe the five
    /// positions without bounds checks.
    /// </summary>
    public ServantItem GetSummonServant(int idx)
    {
        if (idx < 0 || idx >= Mathf.Min(SummonLocationNum, 5))
            return null;
        return mArrSummonServant[idx];
    }

    /// <summary>
    /// 获得当前召唤的随从
    /// </summary>
    public ServantItem[] GetSummonServants()
    {
        // The live array, including locked positions, so changes made through it alter the summon
        // state.
        return mArrSummonServant;
    }

    /// <summary>
    /// 获得ID对应的随从下标
    /// </summary>
    /// <param name="tid"></param>
    public int GetSummonIndex(uint tid)
    {
        // Matches on BaseConf.id and returns the first slot found, or -1.
        int id = -1;
        for (int i = 0; i < mArrSummonServant.Length; i++)
        {
            if (mArrSummonServant[i] != null && mArrSummonServant[i].BaseConf.id == tid)
            {
                id = i;
                break;
            }
        }
        return id;
    }

    public ServantItem GetSummonServantItem(uint tid)
    {
        ServantItem item = null;
        for (int i = 0; i < mArrSummonServant.Length; i++)
        {
            if (mArrSummonServant[i] != null && mArrSummonServant[i].BaseConf.id == tid)
            {
                item = mArrSummonServant[i];
                break;
            }
        }
        return item;
    }

    /// <summary>
    /// 获得已召唤数量
    /// </summary>
    public int GetCurSummonNum()
    {
        // Counts filled entries across all five positions, open or not.
        int num = 0;
        for (int i = 0; i < mArrSummonServant.Length; i++)
        {
            if (mArrSummonServant[i] != null)
                num++;
        }
        return num;
    }

    /// <summary>
    /// A tid that is not a shape config is ignored. Otherwise the shape is appended without a
    /// repeat check, and the config is fetched a second time for the append.
    /// </summary>
    public void AddServantShape(uint tid)
    {
        SERVANT_SHAPE_CONFIG conf = GetShapeConf(tid);
        if (conf == null)
            return;
        mLstServantShape.Add(GetShapeConf(tid));
    }

    /// <summary>
    /// The as-cast gives null for ids whose config is not a shape.
    /// </summary>
    public SERVANT_SHAPE_CONFIG GetShapeConf(uint tid)
    {
        DATA_TYPE type = DATA_TYPE.DATA;
        return UEGlobal.GetDataMan().GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out type) as SERVANT_SHAPE_CONFIG;
    }

    /// <summary>
    /// shape是否已激活
    /// </summary>
    public bool IsShapeActived(uint tid)
    {
        // Activation is recorded only by the presence of the key.
        return mDictActiveShape.ContainsKey(tid);
    }

    /// <summary>
    /// 激活shape
    /// </summary>
    public void ActiveServantShape(uint tid)
    {
        // Activating an already active shape changes nothing, so repeat calls are harmless.
        if (mDictActiveShape.ContainsKey(tid))
            return;
        mDictActiveShape.Add(tid, true);
    }

    /// <summary>
    /// This list comes from UIDataUtil on each call, not from mLstServantShape.
    /// </summary>
    public List<UIDataServantShape> GetProfServantShapes()
    {
        return UIDataUtil.GetLstServantShape();
    }

    /// <summary>
    /// 是否有可解锁的shape
    /// </summary>
    public bool CanUnlockServantShape()
    {
        // True as soon as any listed shape can be unlocked.
        var shapes = GetProfServantShapes();
        for (int i = 0; i < shapes.Count; i++)
        {
            if (CanUnlockServantShape(shapes[i].tid))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// True when an unlocked shape can be switched to. That is the case when the host player exists
    /// and either has no Servant at all, or has one whose ShapeConf is set and differs from that
    /// shape. A Servant with a null ShapeConf yields false.
    /// </summary>
    public bool CanActiveServantShape()
    {
        var shapes = this.GetProfServantShapes();
        for (int i = 0; i < shapes.Count; i++)
        {
            if (this.IsShapeActived(shapes[i].tid)
                && UEGlobal.GetHostPlayer() != null)
            {
                if (UEGlobal.GetHostPlayer().Servant == null
                    || (UEGlobal.GetHostPlayer().Servant.ShapeConf != null
                    && shapes[i].tid != UEGlobal.GetHostPlayer().Servant.ShapeConf.id))
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 是否可以解锁指定shape
    /// </summary>
    public bool CanUnlockServantShape(uint tid)
    {
        // A shape already active is not unlockable. Otherwise each requirement naming a roster
        // servant must be met by that servant's activation, star and level. A shape with no
        // requirements is unlockable.
        if (IsShapeActived(tid))
            return false;
        var reqs = GetRequireServants(tid);
        for (int i = 0; i < reqs.Length; i++)
        {
            var servant = GetServantItem(reqs[i].req_unlock_servant_id);
            if (servant != null && !servant.IsMeetUnlockShapeRequire(reqs[i]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 判断shape是否需要指定role
    /// </summary>
    public bool IsShapeRequireServant(uint shapeID, uint servantID)
    {
        // True when any requirement of the shape names servantID.
        var reqs = GetRequireServants(shapeID);
        for (int i = 0; i < reqs.Length; i++)
        {
            if (reqs[i].req_unlock_servant_id == servantID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取解锁shape的所需随从ID
    /// </summary>
    /// <param name="tid"></param>
    /// <returns></returns>
    public SERVANT_SHAPE_CONFIG.SERVANT_REQ[] GetRequireServants(uint tid)
    {
        // The filtered requirements are cached per shape id, keeping entries whose servant id is
        // positive. A missing shape config returns null without caching, so a later call looks it
        // up again. The cache is not emptied by Clear.
        SERVANT_SHAPE_CONFIG.SERVANT_REQ[] reqs = null;
        if (!mRequireServantsCache.TryGetValue(tid, out reqs))
        {
            SERVANT_SHAPE_CONFIG shape = GetShapeConf(tid);
            if (shape == null)
                return null;
            var lstReq = new List<SERVANT_SHAPE_CONFIG.SERVANT_REQ>();
            for (int i = 0; i < shape.servant_requires.Length; i++)
            {
                if (shape.servant_requires[i].req_unlock_servant_id > 0)
                    lstReq.Add(shape.servant_requires[i]);
            }
            reqs = lstReq.ToArray();
            mRequireServantsCache.Add(tid, reqs);
        }
        return reqs;
    }

    /// <summary>
    /// Known ids are skipped, so the list and the dictionary each hold one entry per id and share
    /// the same object.
    /// </summary>
    public void AddServantItem(uint tid)
    {
        ServantItem item = GetServantItem(tid);
        if (item != null)
            return;
        item = ServantItem.CreateServantItem(tid);
        mLstServantItem.Add(item);
        mDictServantItem.Add(tid, item);
    }
    #endregion

    /// <summary>
    /// 获取已召唤的总战斗力
    /// </summary>
    public int GetSummonedTotalFightPower()
    {
        // Sums the stored FightPower of summoned servants, not the GetShowFightPower estimate.
        if (mArrSummonServant == null || mArrSummonServant.Length == 0)
            return 0;
        var lstServant = this.ArrSummonedServant;
        int TotalFightPower = 0;
        for (int i = 0; i < lstServant.Length; i++)
        {
            if(lstServant[i] != null)
                TotalFightPower += lstServant[i].FightPower;
        }
        return TotalFightPower;
    }

    /// <summary>
    /// 背包中激活的随从
    /// </summary>
    public int GetActivedServantNum()
    {
        // Counts activated servants across the whole roster.
        int actived = 0;
        for (int i = 0; i < mLstServantItem.Count; i++)
        {
            if (mLstServantItem[i].Actived)
                actived++;
        }
        return actived;
    }

    /// <summary>
    /// 获得所有激活的随从
    /// </summary>
    public List<ServantItem> GetActivedServants()
    {
        // Returns a new list on each call, in the roster's current sort order.
        List<ServantItem> actived = new List<ServantItem>();
        for (int i = 0; i < mLstServantItem.Count; i++)
        {
            if (mLstServantItem[i].Actived)
                actived.Add(mLstServantItem[i]);
        }
        return actived;
    }

    /// <summary>
    /// 获取指定已激活随从下标
    /// </summary>
    /// <param name="tid">随从ID</param>
    public int GetActivedServantIndex(uint tid)
    {
        // The index refers to the activated list in the current roster order, so it changes after
        // SortItemList.
        var lst = GetActivedServants();
        for (int i = 0; i < lst.Count; i++)
        {
            if (lst[i] != null && lst[i].GetID() == tid)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// 获得所有激活且未召唤的随从
    /// </summary>
    public List<ServantItem> GetActivedAndUnsummonServants()
    {
        // IsSummoned scans the summon slots for each activated servant.
        List<ServantItem> actived = new List<ServantItem>();
        for (int i = 0; i < mLstServantItem.Count; i++)
        {
            if (mLstServantItem[i].Actived && !mLstServantItem[i].IsSummoned())
                actived.Add(mLstServantItem[i]);
        }
        return actived;
    }

    /// <summary>
    /// 获得所有可以激活的随从
    /// </summary>
    public List<UEHostServant.ServantItem> GetCanActiveServants()
    {
        // Null entries are skipped. Each remaining servant is tested with CanActive, which reads
        // stone counts and the star cost table.
        var canActive = new List<ServantItem>();
        for (int i = 0; i < mLstServantItem.Count; i++)
        {
            if (mLstServantItem[i] != null
                && mLstServantItem[i].CanActive())
            {
                canActive.Add(mLstServantItem[i]);
            }
        }
        return canActive;
    }

    /// <summary>
    /// 获得所有可以升星的随从
    /// </summary>
    public List<UEHostServant.ServantItem> GetCanUpgradeServants()
    {
        // Collects the servants for which CanUpgrade holds: activated, below five stars, with a
        // next star cost, and with enough stones.
        var canUpgrade = new List<ServantItem>();
        for (int i = 0; i < mLstServantItem.Count; i++)
        {
            if (mLstServantItem[i] != null
                && mLstServantItem[i].CanUpgrade())
            {
                canUpgrade.Add(mLstServantItem[i]);
            }
        }
        return canUpgrade;
    }

    /// <summary>
    /// 获得当前召唤平均星级
    /// </summary>
    public int GetSummonedAverageStartNum()
    {
        // Averages the star of the filled positions and rounds half up. For example, stars 3 and 4
        // give 3.5 + 0.5 = 4. Stars 3, 3 and 4 give about 3.33 + 0.5, which truncates to 3. No
        // summoned servant gives 0.
        if (mArrSummonServant == null || mArrSummonServant.Length == 0)
            return 0;
        float aveStart = 0;
        int summonedNum = 0;
        for (int i = 0; i < mArrSummonServant.Length; i++)
        {
            if (mArrSummonServant[i] != null)
            {
                aveStart += mArrSummonServant[i].StarNum;
                summonedNum++;
            }
        }
        if (summonedNum == 0)
            return 0;
        return (int)(aveStart / summonedNum + 0.5f);
    }

    /// <summary>
    /// 获得当前召唤平均等级
    /// </summary>
    public int GetSummonedAverageLevel()
    {
        // The same half-up rounding as the star average, applied to Level. For example, levels 10
        // and 11 give 11.
        if (mArrSummonServant == null || mArrSummonServant.Length == 0)
            return 0;
        float aveLevel = 0;
        int summonedNum = 0;
        for (int i = 0; i < mArrSummonServant.Length; i++)
        {
            if (mArrSummonServant[i] != null)
            {
                aveLevel += mArrSummonServant[i].Level;
                summonedNum++;
            }
        }
        if (summonedNum == 0)
            return 0;
        return (int)(aveLevel / summonedNum + 0.5f);
    }

    /// <summary>
    /// 获取当前召唤总攻击力
    /// </summary>
    public int GetSummonedTotalAttack()
    {
        // Sums the stored Attack of filled positions. Unactivated defaults are not used.
        if (mArrSummonServant == null || mArrSummonServant.Length == 0)
            return 0;
        int totalAttack = 0;
        for (int i = 0; i < mArrSummonServant.Length; i++)
        {
            if (mArrSummonServant[i] != null)
            {
                totalAttack += mArrSummonServant[i].Attack;
            }
        }
        return totalAttack;
    }

    /// <summary>
    /// 获取当前召唤总防御
    /// </summary>
    public int GetSummonedTotalDefence()
    {
        // Sums the stored Defence of filled positions.
        if (mArrSummonServant == null || mArrSummonServant.Length == 0)
            return 0;
        int totalDefence = 0;
        for (int i = 0; i < mArrSummonServant.Length; i++)
        {
            if (mArrSummonServant[i] != null)
            {
                totalDefence += mArrSummonServant[i].Defence;
            }
        }
        return totalDefence;
    }

    /// <summary>
    /// 获取当前召唤总血量
    /// </summary>
    public int GetSummonedTotalHP()
    {
        // Sums the stored HP of filled positions.
        if (mArrSummonServant == null || mArrSummonServant.Length == 0)
            return 0;
        int totalHP = 0;
        for (int i = 0; i < mArrSummonServant.Length; i++)
        {
            if (mArrSummonServant[i] != null)
            {
                totalHP += mArrSummonServant[i].HP;
            }
        }
        return totalHP;
    }

    /// <summary>
    /// 获得随从技能
    /// </summary>
    /// <param name="tid"></param>
    /// <returns></returns>
    public List<SERVANT_SKILL> GetServantSkillList(uint tid)
    {
        // Builds one SERVANT_SKILL per shown skill point. Level counts the leading entries of
        // skill_level_point_req that the points reach, and the count stops at the first entry that
        // is not reached. For example, with requirements {1, 3, 6}, 4 points give level 2 and 0
        // points give 0. The result is null for an unknown servant, empty points or a missing
        // common config.
        ServantItem servantItem = GetServantItem(tid);
        if (servantItem == null || servantItem.GetShowSkillPoints() == null || servantItem.GetShowSkillPoints().Count <= 0)
            return null;
        SERVANT_COMMNON_CONFIG conf = UEDataUtil.GetServantCommonConfig();
        if (conf == null)
            return null;
        // For an unactivated servant GetShowSkillPoints builds a new list on every call, so this
        // third call gets yet another copy of the same values.
        var lstSkillPoint = servantItem.GetShowSkillPoints();
        var lstSkill = new List<SERVANT_SKILL>();
        for (int i = 0; i < lstSkillPoint.Count; i++)
        {
            SERVANT_SKILL skill = new SERVANT_SKILL()
            {
                ServantID = tid,
                SkillID = lstSkillPoint[i].SkillID,
                TotalPoint = lstSkillPoint[i].Point,
                Level = 0,
            };
            for (int j = 0; j < conf.skill_level_point_req.Length; j++)
            {
                if (lstSkillPoint[i].Point >= conf.skill_level_point_req[j])
                    skill.Level++;
                else
                    break;
            }
            lstSkill.Add(skill);
        }
        return lstSkill;
    }

    /// <summary>
    /// 获取随从辅助技能
    /// </summary>
    public SERVANT_SKILL GetServantAssistSkill(uint tid)
    {
        // The assist skill is reported at Level 0 with no points. The result is null when the
        // servant is unknown or has no assist skill.
        ServantItem servantItem = GetServantItem(tid);
        if (servantItem == null)
        {
            return null;
        }
        var assistSkill = servantItem.GetInitAssistSkill();
        if (assistSkill == null)
            return null;
        return new SERVANT_SKILL()
        {
            ServantID = tid,
            SkillID = assistSkill.skill_id,
            Level = 0,
        };
    }

    /// <summary>
    /// Merges the live skill points of every summoned servant by skill id, skipping id 0, and sums
    /// the points of repeated ids. Each total is then leveled by the same threshold rule as
    /// GetServantSkillList. For example, skill 5 with 2 points in one slot and 3 in another becomes
    /// one entry with 5 points. Servants whose SkillPoints was never set contribute nothing.
    /// Entries carry no ServantID. The result is null when no points are found or the config is
    /// missing.
    /// </summary>
    public List<SERVANT_SKILL> BuildSummonedSkillList()
    {
        if (mArrSummonServant == null || mArrSummonServant.Length == 0)
            return null;

        var totalSkillPoints = new List<ServantItem.SkillPoint>();
        for (int arrIdx = 0; arrIdx < mArrSummonServant.Length; arrIdx++)
        {
            var servantItem = mArrSummonServant[arrIdx];
            if (servantItem == null || servantItem.SkillPoints == null || servantItem.SkillPoints.Count <= 0)
                continue;
            for (int skillIdx = 0; skillIdx < servantItem.SkillPoints.Count; skillIdx++)
            {
                if (servantItem.SkillPoints[skillIdx].SkillID == 0)
                    continue;
                ServantItem.SkillPoint totalSkillPoint = null;
                if (totalSkillPoints != null)
                {
                    totalSkillPoint = totalSkillPoints.Find((ServantItem.SkillPoint sp) =>
                    {
                        if (servantItem != null && servantItem.SkillPoints != null && skillIdx >= 0 && skillIdx < servantItem.SkillPoints.Count)
                            return sp.SkillID == servantItem.SkillPoints[skillIdx].SkillID;
                        return false;
                    });
                }
                if (totalSkillPoint == null)
                {
                    if (skillIdx >= 0 && skillIdx < servantItem.SkillPoints.Count)
                    {
                        var insertSkillPoint = new ServantItem.SkillPoint();
                        insertSkillPoint.SkillID = servantItem.SkillPoints[skillIdx].SkillID;
                        insertSkillPoint.Point = servantItem.SkillPoints[skillIdx].Point;
                        // A new SkillPoint is created so that the running totals never change a
                        // servant's own entries.
                        totalSkillPoints.Add(insertSkillPoint);
                    }
                }
                else
                    totalSkillPoint.Point += servantItem.SkillPoints[skillIdx].Point;
            }
        }
        var conf = UEDataUtil.GetServantCommonConfig();
        if (totalSkillPoints.Count <= 0 || conf == null)
            return null;
        List<SERVANT_SKILL> lstSkill = new List<SERVANT_SKILL>();
        for(int i=0;i<totalSkillPoints.Count;i++)
        {
            SERVANT_SKILL skill = new SERVANT_SKILL(){
                SkillID=totalSkillPoints[i].SkillID,
                TotalPoint=totalSkillPoints[i].Point,
                Level=0,
            };
            for (int j = 0; j < conf.skill_level_point_req.Length; j++)
            {
                if (totalSkillPoints[i].Point >= conf.skill_level_point_req[j])
                    skill.Level++;
                else
                    break;
            }
            lstSkill.Add(skill);
        }
        return lstSkill;
    }

    #region Request

    public void RequestSummonServant(uint tid)
    {
        // The slot is chosen from the local summon array. A full set of open slots shows a notice
        // and sends nothing. This method only sends the request and does not touch
        // mArrSummonServant.
        int slot = GetEmptySlot();
        if (slot < 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_SUMMON_SLOT_FULL"), DlgTipMan.MessageType.ERROR);
            return;
        }
        var lstSummon = new List<UEGSC2SSummonServant.SUMMON_INFO>();
        UEGSC2SSummonServant.SUMMON_INFO summon = new UEGSC2SSummonServant.SUMMON_INFO()
        {
            tid = tid,
            location = (sbyte)slot,
        };
        lstSummon.Add(summon);

        if (lstSummon.Count > 0)
        {
            UEC2SCmd.CmdSummonServant(lstSummon.ToArray());
        }

        //增加召唤随从的埋点
        if (GetServantItem(tid) != null)
        {
            // Reports the summon through UEGrowthyMan with the id and the current level as
            // strings, under the EQUIP state.
            UEGrowthyMan.SendUserItemInfo(GROWTHY_USERITEM_CLASS.PET, GROWTHY_USERITEM_STATETYPE.EQUIP, tid.ToString(), GetServantItem(tid).Level.ToString());
        }
    }

    /// <summary>
    /// The recall is sent with location -1 whether or not the servant is currently summoned.
    /// </summary>
    public void RequestRecallServant(uint tid)
    {
        var lstSummon = new List<UEGSC2SSummonServant.SUMMON_INFO>();
        UEGSC2SSummonServant.SUMMON_INFO summon = new UEGSC2SSummonServant.SUMMON_INFO()
        {
            tid = tid,
            location = -1,
        };
        lstSummon.Add(summon);

        if (lstSummon.Count > 0)
        {
            UEC2SCmd.CmdSummonServant(lstSummon.ToArray());
        }

        //增加召回随从的埋点
        if (GetServantItem(tid) != null)
        {
            // Reports the recall through UEGrowthyMan under the DELETE state.
            UEGrowthyMan.SendUserItemInfo(GROWTHY_USERITEM_CLASS.PET, GROWTHY_USERITEM_STATETYPE.DELETE, tid.ToString(), GetServantItem(tid).Level.ToString());
        }
    }

    /// <summary>
    /// 一键召唤随从
    /// </summary>
    public void SummonAllServant(uint[] tids)
    {
        // For example, with 3 open slots holding A, B and C and tids [C, D], the list starts as
        // [C, D]. A is then appended because it was not chosen, which reaches the limit of 3. The
        // result places C at 0, D at 1 and A at 2, and B is left out.
        if (tids == null || tids.Length == 0)
            return;
        // The chosen ids come first so they take the lowest slots; companions already summoned but
        // not chosen are appended after them, up to the open slot count in total.
        List<uint> sumLst = new List<uint>(tids);
        //如果当前召唤格子有召唤，并且不在选择列表中，则加入召唤
        for (int j = 0; j < this.ArrSummonedServant.Length; j++)
        {
            // Stops topping up once the open slots (at most 5, the slot array size) are filled; the
            // chosen list itself is not trimmed, so more chosen ids than that pass through
            // unchanged.
            if (sumLst.Count >= Mathf.Min(SummonLocationNum, 5))
            {
                break;
            }
            // Locked positions are ignored, so a servant in a position beyond SummonLocationNum is
            // not carried over.
            if (j < this.SummonLocationNum && this.ArrSummonedServant[j] != null)
            {
                bool isSame = false;
                for (int i = 0; i < tids.Length; i++)
                {
                    if (this.ArrSummonedServant[j].GetID() == tids[i])
                    {
                        isSame = true;
                        break;
                    }
                }
                if (!isSame)
                {
                    sumLst.Add(this.ArrSummonedServant[j].GetID());
                }
            }
        }

        // A recall for every filled position is sent as its own command before the summon command.
        this.RequestRecallAllServant();

        var lstSummon = new List<UEGSC2SSummonServant.SUMMON_INFO>();
        for (int i = 0; i < sumLst.Count; i++)
        {
            UEGSC2SSummonServant.SUMMON_INFO summon = new UEGSC2SSummonServant.SUMMON_INFO()
            {
                tid = sumLst[i],
                location = (sbyte)i,
            };
            lstSummon.Add(summon);

            //增加召唤随从的埋点
            if (GetServantItem(summon.tid) != null)
            {
                UEGrowthyMan.SendUserItemInfo(GROWTHY_USERITEM_CLASS.PET, GROWTHY_USERITEM_STATETYPE.EQUIP, summon.tid.ToString(), GetServantItem(summon.tid).Level.ToString());
            }

        }

        if (lstSummon.Count > 0)
        {
            UEC2SCmd.CmdSummonServant(lstSummon.ToArray());
        }

    }

    /// <summary>
    /// 召回所有随从
    /// </summary>
    private void RequestRecallAllServant()
    {
        // Builds one recall entry, at location -1, for every filled position, including locked
        // ones. A tracking record is sent per servant, and no command is sent when nothing is
        // summoned.
        var lstSummon = new List<UEGSC2SSummonServant.SUMMON_INFO>();
        for (int i = 0; i < this.ArrSummonedServant.Length; i++)
        {
            if (this.ArrSummonedServant[i] != null)
            {
                UEGSC2SSummonServant.SUMMON_INFO summon = new UEGSC2SSummonServant.SUMMON_INFO()
                {
                    tid = this.ArrSummonedServant[i].GetID(),
                    location = -1,
                };
                lstSummon.Add(summon);

                //增加召回随从的埋点
                if (GetServantItem(summon.tid) != null)
                {
                    UEGrowthyMan.SendUserItemInfo(GROWTHY_USERITEM_CLASS.PET, GROWTHY_USERITEM_STATETYPE.DELETE, summon.tid.ToString(), GetServantItem(summon.tid).Level.ToString());
                }
            }
        }

        if (lstSummon.Count > 0)
        {
            UEC2SCmd.CmdSummonServant(lstSummon.ToArray());
        }
    }

    /// <summary>
    /// Walks the open positions through GetSummonServant and returns the first empty one, or -1.
    /// </summary>
    private int GetEmptySlot()
    {
        for (int i = 0; i < SummonLocationNum; i++)
        {
            if (GetSummonServant(i) == null)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// 设置随从星级
    /// </summary>
    public void SetServantStarNum(uint tid, int starNum)
    {
        // The first positive star given to an unactivated servant at star 0 activates it. For
        // example, StarNum 0 and starNum 2 set Actived and then StarNum 2. This method never sets
        // Actived back to false.
        var item = GetServantItem(tid);
        if (item != null)
        {
            if (item.StarNum == 0 && starNum > 0 && !item.Actived)
            {
                item.Actived = true;
            }
            item.StarNum = starNum;
        }
    }

    /// <summary>
    /// 获取开启下一个召唤位置的石头花费
    /// </summary>
    public int GetUnlockSummonLocationCost()
    {
        // The price table is indexed by the current open-slot count, which is the index of the
        // next slot to open. For example, with 3 open slots it reads summon_pos_unlock_price[3].
        // The result is -1 when there is no config or no further entry.
        var conf = UEDataUtil.GetServantCommonConfig();
        if (conf != null && conf.summon_pos_unlock_price != null)
        {
            int slot = SummonLocationNum;
            if (slot >= 0 && slot < conf.summon_pos_unlock_price.Length)
            {
                return conf.summon_pos_unlock_price[slot];
            }
        }
        return -1;
    }
    /// <summary>
    /// 获取开启召唤位置的等级要求
    /// </summary>
    public int GetUnlockSummonLocationRequireLevel(int slot)
    {
        // Returns the level requirement for the given slot index, or -1 when the config or the
        // entry is missing.
        var conf = UEDataUtil.GetServantCommonConfig();
        if (conf != null && conf.summon_pos_unlock_level != null)
        {
            if (slot >= 0 && slot < conf.summon_pos_unlock_level.Length)
            {
                return conf.summon_pos_unlock_level[slot];
            }
        }
        return -1;
    }

    /// <summary>
    /// 是否显示召唤位置解锁红点
    /// </summary>
    public bool CanShowSlotRedPoint()
    {
        // The slot red point needs fewer than 5 open slots and a player level that meets the next
        // slot's requirement. It also needs more activated servants than open slots; for example,
        // 2 open slots and 3 activated servants pass. Last, the money for the next slot must be
        // affordable, and this check is skipped when there is no host treasure.
        if (SummonLocationNum >= 5)
            return false;
        if (!UIUtility.CheckPlayerLevel(GetUnlockSummonLocationRequireLevel(SummonLocationNum), false))
            return false;
        if (GetActivedServantNum() <= SummonLocationNum)
            return false;
        if (UEGlobal.GetHostTreasure() != null && !UEGlobal.GetHostTreasure().CheckMoney(GetUnlockSummonLocationCost(), false))
            return false;
        return true;
    }

    /// <summary>
    /// 替换随从装备红点显示
    /// </summary>
    public bool CanShowServantEquipRedPoint()
    {
        // True when any summoned servant has an equip that can be upgraded or an empty slot that
        // can be filled.
        if (mArrSummonServant == null)
            return false;
        for (int i = 0; i < mArrSummonServant.Length; i++)
        {
            if (mArrSummonServant[i] != null)
            {
                if (mArrSummonServant[i].CanShowEquipUpgradeRedPoint() || mArrSummonServant[i].CanShowEquipInlayRedPoint())
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Finds the roster neighbour of id in the current sort order, stepping forward or back without
    /// wrapping. Each step looks the candidate up in the dictionary and stops at the first one
    /// found. The result is null for an unknown id or at either end; for example, from index 0
    /// going back gives null.
    /// </summary>
    public ServantItem GetNearServant(uint id, bool isNext)
    {
        ServantItem item = null;
        int index = GetServantItemIndex(id);
        if (index == -1)
        {
            return null;
        }

        while (true)
        {
            if (isNext)
            {
                ++index;
            }
            else
            {
                --index;
            }
            if (index < 0 || index >= this.LstServantItem.Count)
            {
                break;
            }
            item = GetServantItem(this.LstServantItem[index].BaseConf.id);
            if (item != null)
            {
                break;
            }
        }

        return item;
    }

    /// <summary>
    /// Linear search by config id through the sorted roster, returning -1 when absent.
    /// </summary>
    private int GetServantItemIndex(uint id)
    {
        for (int i = 0; i < this.LstServantItem.Count; ++i)
        {
            if (this.LstServantItem[i].BaseConf.id == id)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// 自动召唤随从
    /// </summary>
    public void AutoSummonServant(UEServantDef.SORT_TYPE sorttype)
    {
        // With no activated servant, a notice is shown and nothing is sent.
        if (GetActivedServantNum() <= 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_NO_ACTIVE"), DlgTipMan.MessageType.ERROR);
            return;
        }

        // Sorting with the summon-view comparers reorders the shared roster and updates
        // CurSortType, which screens reading LstServantItem will see.
        SortItemList(sorttype);

        var lstActived = GetActivedServants();
        if (this == null || lstActived == null || lstActived.Count <= 0)
            return;
        var arrSummoned = ArrSummonedServant;
        if (SummonLocationNum <= 0 || arrSummoned == null || arrSummoned.Length <= 0)
            return;

        var lstSummon = new List<UEGSC2SSummonServant.SUMMON_INFO>();
        // Open slot i is given the i-th activated servant in sorted order, and slots that already
        // hold that servant are skipped. For example, with 2 open slots holding A and B and a
        // sorted active order of B, A, C, both slots change and two entries are sent.
        for (int i = 0; i < SummonLocationNum; i++)
        {
            if (i >= lstActived.Count)
                continue;
            if (lstActived[i].BaseConf == null)
                continue;
            UEGSC2SSummonServant.SUMMON_INFO summon = new UEGSC2SSummonServant.SUMMON_INFO
            {
                tid = lstActived[i].BaseConf.id
            };
            if (i < arrSummoned.Length && arrSummoned[i] != null && arrSummoned[i].BaseConf != null && arrSummoned[i].BaseConf.id == summon.tid)
                continue;
            summon.location = (sbyte)i;
            lstSummon.Add(summon);
        }

        if (lstSummon.Count > 0)
        {
            UEC2SCmd.CmdSummonServant(lstSummon.ToArray());
        }
        else
        {
            // A notice is shown when the sorted choice already matches every open slot.
            UEGlobal.ShowNotify(UEGlobal.GetString("SERVANT_SUMMON_NO_CHANGE"), DlgTipMan.MessageType.ERROR);
        }
    }

    /// <summary>
    /// 获取主角随从装备
    /// </summary>
    public List<UEHostServant.ServantEquipSelectInfo> GetHostServantEquip(bool isAll, UEServantDef.ServantEquipMask mask = UEServantDef.ServantEquipMask.INVALID)
    {
        // Reads the minion pack. With isAll, every servant equip is listed, pieces included;
        // otherwise only non-piece equips of the given mask are kept. The result is sorted by
        // quality and then by power, both descending. A missing pack yields an empty list, and
        // each call returns a new list.
        var emptyList = new List<UEHostServant.ServantEquipSelectInfo>();
        var equipList = new List<UEHostServant.ServantEquipSelectInfo>();

        var pack = UEGlobal.GetHostPack(IVTR_TYPE.IVTR_MINION_PACK);
        if (pack == null)
        {
            return emptyList;
        }

        for (int i = 0; i < pack.GetSize(); i++)
        {
            var equip = pack.GetItem(i, false);
            if (equip != null)
            {
                var servantEquip = equip as UEIvtrServantEquip;
                if (servantEquip != null)
                {
                    if (!isAll && (servantEquip.EquipMask != (int)mask || servantEquip.IsPiece))
                    {
                        continue;
                    }

                    var info = new UEHostServant.ServantEquipSelectInfo();
                    info.ServantEquip = servantEquip;
                    info.count = pack.GetItemNumBySlot(i);
                    info.isCheck = false;
                    info.Index = i;

                    equipList.Add(info);
                }
            }
        }

        equipList.Sort(this.SortServantEquipSelectInfoList);

        emptyList.AddRange(equipList);

        return emptyList;
    }

    /// <summary>
    /// Puts higher Quality first and breaks ties with higher GetPower. Entries without an equip
    /// compare as equal to anything.
    /// </summary>
    private int SortServantEquipSelectInfoList(ServantEquipSelectInfo i, ServantEquipSelectInfo j)
    {
        if (i.ServantEquip == null || j.ServantEquip == null)
        {
            return 0;
        }

        if (i.ServantEquip.Quality > j.ServantEquip.Quality)
        {
            return -1;
        }
        else if (i.ServantEquip.Quality < j.ServantEquip.Quality)
        {
            return 1;
        }

        if (i.ServantEquip.GetPower() > j.ServantEquip.GetPower())
        {
            return -1;
        }
        else if (i.ServantEquip.GetPower() < j.ServantEquip.GetPower())
        {
            return 1;
        }

        return 0;
    }

    #endregion
    #region Cache

    /// <summary>
    /// Holds the filtered servant requirements per shape id. It is filled by GetRequireServants and
    /// kept across Clear.
    /// </summary>
    private Dictionary<uint, SERVANT_SHAPE_CONFIG.SERVANT_REQ[]> mRequireServantsCache = new Dictionary<uint, SERVANT_SHAPE_CONFIG.SERVANT_REQ[]>();

    #endregion
}
