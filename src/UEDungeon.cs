/*
 * Holds the client-side state of dungeon (instance) play for the host player and decides whether a
 * dungeon may be entered. Server messages fill dictionaries and lists: daily run and reset counts,
 * star grades, DPS tables, tower records and drop items. The Check methods and several dialogs
 * read these back. Tick drives two counters: a countdown that calls EndDungeon when it expires,
 * and a one-second counter that refreshes the result-dialog text. It also adds to UsedTime while
 * the host is in an instance. CheckRegister runs the separate checks in a fixed order, and
 * AutoMatchDungeon feeds a queue of wanted dungeons through it. Tower results pass through
 * RecordTowerInfo, SaveTowerHostRecord, SetShowTowerResult and then ShowTowerResult with the
 * server reply, sharing the fields that ResetTowerRecordInfo clears.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using BelraVex;

public class UEDungeon {

    // difficutly
    public enum DUNGEON_GRADE
    {
        /// <summary>
        /// Grade values are stored as ints in config.difficulty and used as keys of
        /// mMapDifficultyResetTimes. DEFULT (0) marks a dungeon without difficulty:
        /// CheckDungeonReset refuses it and GetNameWithDiffculty shows it by plain name.
        /// </summary>
        DUNGEON_GRADE_DEFULT = 0,               //无
        DUNGEON_GRADE_COMMON,                   //普通
        DUNGEON_GRADE_HARD,                     //困难
        DUNGEON_GRADE_HELL,                     //地狱
        DUNGEON_GRADE_INFERNO,                  //炼狱        
        /// <summary>
        /// GetDifficultyMaxResetTime, GetResetPrice and GetDifficultyStr have no branch for
        /// PRACTICE, so it gets 0 resets, price 0 and an empty label.
        /// </summary>
        PRACTICE,                               // practice dungeon (UETeamDungeonMan: cannot be reset)
    }

    // 副本类型
    public enum DUNGEON_TYPE
    {
        /// <summary>
        /// ERROR is what GetDungeonType returns when the current template has no config; the other
        /// values are compared against the int config.type.
        /// </summary>
        ERROR = -1,
        SINGLE,                                 //单人
        TEAM,                                   //组队
        NEWBIE,                                 //新手引导
        TASK,                                   //任务
        LEAGUE,                                 //联盟副本
        PVP,                                    //PVP
        ARENA3V3,                               //3V3竞技场
        BATTLE,                                 //大逃杀
        CHAOS_WAR,                              //乱斗战场
        HOME_HOUSE,                             //家园副本
        BLOODARENA,                             //3V3血塔
        /// <summary>
        /// TOWER is pinned to 12, so no member has the value 11, and PLAYER_TRANSFORM,
        /// APOCALYPSE_MAZE and COUNT follow as 13, 14 and 15.
        /// </summary>
        TOWER = 12,                             //符文塔
        PLAYER_TRANSFORM,                       //诛犬风暴
        APOCALYPSE_MAZE,                        //末哪迷宫
        COUNT,
        // other names the checks use: the normal (single) dungeon and the team dungeon
        NORMAL = SINGLE,
        TEAM_DUNGEON = TEAM,
    }

    // 副本打开时间类型
    public enum DUNGEON_OPEN_TIME_TYPE
    {
        TIME_INVALID = 0,               // 无效
        TIME_DATE,                      // YYYY-MM-DD hh:mm
        TIME_MONTH,                     // DD hh:mm-hh:mm
        TIME_WEEK,                      // W hh:mm-hh:mm
        TIME_DAY,                       // hh:mm-hh:mm
    }

    public enum DUNGEON_REGISTE_RESULT
    {
        /// <summary>
        /// CheckRegister returns the first failing value in the order it runs its checks, and
        /// REGISTE_OK only when every check passes.
        /// </summary>
        REGISTE_OK = 0,                 // 允许注册
        IN_DUNGEON,                     // 在副本内不允许注册
        ONLY_LEADER,                    // 只有大号允许注册
        ERRO_LV,                        // 等级不足
        NO_OPEN,                        // 未开放
        NOT_INT_OPEN_TIME,              // 不在开放时间内
        TICKET_NOT_ENOUGH,              // 门票不足
        VITAL_NOT_ENOUGH,               // 活力不足
        DAILY_COUNTER_NOT_ENOUGH,       // 今日副本通关次数不足
        OTHER,                          // 其他问题
    }

    public enum DUNGEON_REGISTE_TYPE
    {
        /// <summary>
        /// GetDungeonReisterType maps TEAM, ARENA3V3 and BLOODARENA to SINGE_LEADER and every other
        /// type to SINGE; only SINGE_LEADER brings in the team-leader rule in CheckRegister.
        /// </summary>
        SINGE = 0,                      // 单人
        SINGE_LEADER,                   // 大号
    }

    public enum DUNGEON_UI_TYPE
    {
        /// <summary>
        /// No member has the value 1.
        /// </summary>
        InValid = -1,
        Normal  = 0,
        Hell = 2,
        Purgatory = 3,
    }


    public enum DUNGEON_TOWER_MODE
    {
        /// <summary>
        /// Normal and Challenge are 0 and 1 and index mTowerserverData directly. Count sizes that
        /// array and is the exclusive upper bound the tower methods check; Invalid is the exclusive
        /// lower bound.
        /// </summary>
        Invalid = -1,
        Normal,
        Challenge,
        Count,
        Hundred = Normal,   // the tower result dialog's name of the normal mode
    }

    // Why the server ends a dungeon (UEGSS2CInstanceLeaveTimeNotify.reason).
    public enum EXITDUNGEON_REASON
    {
        TIMEOK = 0,
        WIDEUP_SUCCESS = 1,
        BOSSDEAD = 2,
    }

    // Dungeon template ids the client treats specially.
    public enum DUNGEON_TEMPLATE : uint
    {
        CHUCHENG_GUANYAN = 101,
        WULI_GUANYAN = 102,
        QINGLINGSHAN_YAODAO = 103,
        MOLING_YAODAO = 104,
        JIA_SINGLE = 105,
        MO_SINGLE = 106,
        BLOOD_ARENA_TEMPLATE = 177,
        ARENA3V3_MODE1_TEMPLATE = 4301,
    }

    public enum DUNGEON_TOWER_CHALLENGE_TICKET_BUY_WAY
    {
        Item,
        Diamond,
    }

    public enum DUNGEON_TOWER_RESULT
    {
        /// <summary>
        /// GetTowerPassResult returns NotValid when no result is pending for the reply's mode; the
        /// other three values are passed to DlgHundredTowerTime.ShowVictory.
        /// </summary>
        NotValid = -1,
        Normal,
        RefreshSelfRecord,
        RefreshServerRecord,
    }

    public const int EVERY_SECOND_COUNTER = 1000;

    public UEDungeon()
    {
        // The stay counter starts paused with a 10000 period. Tick ignores it until SetCounterInfo
        // or SetCounterInfoByTime sets the real period and unpauses it.
        mStayCounter = new UECounter();
        mStayCounter.period = 10000;
        mStayCounter.pause = true;

        // The second counter fires once per 1000 units of tick time and Tick rearms it each time
        // it fires, so result dialogs are refreshed at most once per second.
        mSecondCounter = new UECounter();
        mSecondCounter.period = 1000;
        mSecondCounter.Reset();

        mMapDungeonTimes = new Dictionary<uint, DungeonCounter>();
        mMapDifficultyResetTimes = new Dictionary<int, int>();
        mMapInstanceIDStarNum = new Dictionary<uint, int>();
        is_FastTween_First_Play = true;
        is_dyingTween_First_Play = true;

        // -1 can never equal a computed remaining-second value, so the first refresh after
        // construction always writes text.
        mLastToStringTime = -1;

        // Field initializers run before this body, so dropItems already exists when
        // ResetTowerRecordInfo clears it.
        ResetTowerRecordInfo();
    }
    /// <summary>
    /// Filled by Init from UIDataUtil.GetLstDungeons; null until Init runs.
    /// </summary>
    public List<List<UIDataDungeon>> LstsDungeon { get; set; }

    /// <summary>
    /// Both tween flags are set back to true at construction, in OnEnterDungeon and in EndDungeon.
    /// </summary>
    public bool is_FastTween_First_Play { get; set; }

    public bool is_dyingTween_First_Play { get; set; }

    public void Release()
    {
        // Drops the cached tables and tower data. GetDailyCounter checks for a null map, so it
        // falls back to config limits afterwards, and the tower accessors also check their fields
        // for null.
        battleInfos = null;
        mMapDungeonTimes = null;
        mMapDifficultyResetTimes = null;
        mMapInstanceIDStarNum = null;

        mTowerserverData = null;
        mTowerinfo = null;
    }

    public bool Init()
    {
        LstsDungeon = UIDataUtil.GetLstDungeons();
        return true;
    }

    public void Tick(uint deltaTime)
    {
        // Elapsed time comes from UEGlobal.GetRealTickTime. It is treated on the same
        // 1000-per-second scale as the counter periods and the 0.001 factor further down.
        uint realDeltaTime = UEGlobal.GetRealTickTime();

        // Nothing counts down while the stay counter is paused. It is paused from construction
        // until a SetCounterInfo call, and again after EndDungeon.
        if (!mStayCounter.pause)
        {
            // When the countdown runs out the dungeon is ended. The second counter advances only
            // on ticks where the countdown did not expire.
            if (mStayCounter.IncCounter(realDeltaTime))
            {
                EndDungeon();
            }
            else if (mSecondCounter.IncCounter(realDeltaTime))
            {
                mSecondCounter.Reset(false);
                // Remaining whole seconds use integer division: period 10000 and counter 3500 give
                // 6500 / 1000 = 6.
                uint time = (mStayCounter.period - mStayCounter.counter) / 1000;

                // Text is reformatted only when the displayed second changes, so a firing that
                // lands on the same value does no UI work.
                if (mLastToStringTime != time)
                {
                    mLastToStringTime = (int)time;
                    string timeStr = UIUtility.TimeToString2((int)time);
                    // The result dialog follows the current template's type. BATTLE and
                    // PLAYER_TRANSFORM use DlgBattleResult, CHAOS_WAR uses DlgChaosBattleResult,
                    // and all others use DlgInstanceResult, including ERROR when no config exists.
                    // A dialog that is not open (null) simply skips the update.
                    if (GetDungeonType() == DUNGEON_TYPE.BATTLE)
                    {
                        DlgBattleResult dlg = UEGlobal.GetUIMan().GetDialog<DlgBattleResult>();
                        if (dlg != null) {
                            dlg.SetCounterInfo(timeStr);
                        }
                    }
                    else if (GetDungeonType() == DUNGEON_TYPE.CHAOS_WAR)
                    {
                        DlgChaosBattleResult dlg = UEGlobal.GetUIMan().GetDialog<DlgChaosBattleResult>();
                        if (dlg != null)
                        {
                            dlg.SetCounterInfo(timeStr);
                        }
                    }
                    else if (GetDungeonType() == DUNGEON_TYPE.PLAYER_TRANSFORM)
                    {
                        DlgBattleResult dlg = UEGlobal.GetUIMan().GetDialog<DlgBattleResult>();
                        if (dlg != null)
                        {
                            dlg.SetCounterInfo(timeStr);
                        }
                    }
                    else
                    {
                        DlgInstanceResult dlg = UEGlobal.GetUIMan().GetDialog<DlgInstanceResult>();
                        if (dlg != null) {
                            dlg.SetCounterInfo(timeStr);
                        }
                    }
                }
            }
        }

        // UsedTime grows in seconds only inside an instance or the chaos maze, and only when a
        // countdown was set on entry; a 33-unit tick adds 0.033.
        if (UEPlayerUtil.IsHostInInstance () || isInChaosMaze)
        {
            if (CountDownTime > 0)
            {
                UsedTime += realDeltaTime * 0.001f;
            }
        }

    }
    
    public void Clear()
    {

    }

    /// <summary>
    /// DPS战斗数值
    /// </summary>
    public class BattleInfo
    {
        public long roleid;            	/* 玩家ID */
        public byte prof;		            /* 职业 */
        public byte gender;		            /* 性别 */
        public long damage;	                /* 玩家造成的伤害 */

        public BattleInfo()
        {
        }
    }

    public void SetBattleResultDPSInfo(UEGSS2CInstanceBattleInfo cmd)
    {
        // The count from the message bounds the loop, so cmd.battleInfos must hold at least that
        // many entries.
        count = cmd.count;
        used_time_Battle = (int)cmd.used_time;

        // A fresh list replaces the previous table, so references taken from an earlier call keep
        // the old entries.
        battleInfos  = new List<UEDungeon.BattleInfo>();
        allDamage = 0;

        // If the host's id appears more than once, the last matching entry's damage is used; if it
        // never appears, the ratio is 0.
        long myHurt = 0;
        for (int i = 0; i < count; ++i)
        {
            UEDungeon.BattleInfo newBattleInfo = new UEDungeon.BattleInfo();
            newBattleInfo.damage = cmd.battleInfos[i].damage;
            // prof and gender are narrowed to byte by an unchecked cast, keeping only the low
            // eight bits of larger values.
            newBattleInfo.prof = (byte)cmd.battleInfos[i].prof;

            newBattleInfo.roleid = cmd.battleInfos[i].roleid;
            newBattleInfo.gender = (byte)cmd.battleInfos[i].gender;

            allDamage += (long)newBattleInfo.damage;
            battleInfos.Add(newBattleInfo);

            long host_player_id = UEGlobal.GetHostPlayerID();
            //record self hurt
            if (cmd.battleInfos[i].roleid == host_player_id)
            {
                myHurt = cmd.battleInfos[i].damage;
            }
        }

        //update UI
        DlgInstanceTime dlgTime = UEGlobal.GetUIMan().GetDialog<DlgInstanceTime>();
        if (dlgTime != null)
        {
            // Guarding allDamage == 0 avoids dividing by zero. RealDamageRatio is recomputed only
            // when DlgInstanceTime exists; otherwise it keeps the 0 set by OnEnterDungeon or an
            // earlier value.
            if (allDamage == 0) { dlgTime.UpdateDamageRatio(0); }
            else
            {
                // The percentage is truncated toward zero: myHurt 250 of allDamage 1000 gives 25,
                // and 999 of 1000 gives 99 after the float 99.9 is cast.
                RealDamageRatio = (int)(myHurt * 100.0f / allDamage);
                dlgTime.UpdateDamageRatio(RealDamageRatio);
            }
        }
    }

    /// <summary>
    /// Orders battleInfos by damage, highest first, and needs SetBattleResultDPSInfo to have
    /// created the list. List.Sort is not stable, so entries with equal damage may come out in any
    /// order.
    /// </summary>
    public void SortBattleInfo()
    {
        battleInfos.Sort(sortBattleInfo);
    }

    /// <summary>
    /// Comparison for descending damage: it returns -1 when a dealt more, so a sorts before b.
    /// </summary>
    int sortBattleInfo(UEDungeon.BattleInfo a, UEDungeon.BattleInfo b)
    {
        if (a.damage > b.damage)
        {
            return -1;
        }
        else if (a.damage < b.damage)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Starts the end-of-dungeon countdown with a period given directly in counter units, unlike
    /// SetCounterInfo, which reads it from config. Does nothing when needCounter is false.
    /// </summary>
    public void SetCounterInfoByTime(bool needCounter, uint staytime)
    {
        if (!needCounter)
        {
            return;
        }

        mStayCounter.period = staytime;
        mStayCounter.Reset();
        mStayCounter.pause = false;
        // Restarting the second counter together with the stay counter keeps the per-second
        // refresh aligned with the new countdown.
        mSecondCounter.Reset(false);
    }
    public void SetCounterInfo(bool needCounter, uint tempID)
    {
        if (!needCounter)
            return;

        // Setting CurTemplID here also changes what GetDungeonType returns, which Tick uses to
        // pick the dialog to update.
        CurTemplID = tempID;
        DYNAMIC_INSTANCE_CONFIG dungeonConfig = UEDataUtil.GetDungeonConfig(CurTemplID);
        if (dungeonConfig != null)
        {
            // count_down_on_finish is scaled by 1000, so a config value of 30 gives a 30000
            // period, which Tick shows as 30 seconds. Without a config the previous period stays
            // in force.
            mStayCounter.period = dungeonConfig.count_down_on_finish * 1000;
        }

        mStayCounter.Reset();
        mStayCounter.pause = false;
        mSecondCounter.Reset(false);
    }
    /// <summary>
    /// Looks up the current template on every call and returns ERROR when CurTemplID has no config.
    /// </summary>
    public DUNGEON_TYPE GetDungeonType()
    {
        DYNAMIC_INSTANCE_CONFIG dungeonConfig = UEDataUtil.GetDungeonConfig(CurTemplID);
        if (dungeonConfig != null)
        {
            return (DUNGEON_TYPE)dungeonConfig.type;
        }
        return DUNGEON_TYPE.ERROR;
    }

    /// <summary>
    /// Per-template daily usage. dailyCounter is the run count the server last reported and
    /// dailyMaxCounter is the config daily_limit; a run is allowed while dailyCounter &lt;
    /// dailyMaxCounter.
    /// </summary>
    public class DungeonCounter
    {
        public int dailyCounter;
        public int dailyMaxCounter;
        public DungeonCounter()
        {
            dailyCounter = 0;
            dailyMaxCounter = 0;
        }
    }

    int mLastToStringTime = -1;

    UECounter mStayCounter;
    UECounter mSecondCounter;

    /// <summary>
    /// Daily counters keyed by template id, filled only by OnDataReceived.
    /// </summary>
    Dictionary<uint, DungeonCounter> mMapDungeonTimes;
    /// <summary>
    /// Resets used today, keyed by difficulty value, filled by OnDataReceived.
    /// </summary>
    Dictionary<int, int> mMapDifficultyResetTimes;

    Dictionary<uint, int> mMapInstanceIDStarNum;	//副本id,星星,加这个只是为了更新副本信息的时候显示星星用

    /// <summary>
    /// The template the host was in before the latest OnEnterDungeon; OnEnterWorld reads it.
    /// </summary>
    public UInt32 LastTemplID;
    public UInt32 CurTemplID;
    public UInt32 CountDownTime; // 保留倒计时时间
    public UInt32 DyingTimes; // 保留濒死次数
    public float UsedTime; // 保留已经过时间
    /// <summary>
    /// Used time from the last DPS message, cast to int from the server value.
    /// </summary>
    public int used_time_Battle;

    /// <summary>
    /// Entry count from the last DPS message; allDamage is the sum of all entries' damage.
    /// </summary>
    public short count;
	public long allDamage;
    public List<UEDungeon.BattleInfo> battleInfos;

    /// <summary>
    /// Queue of dungeons waiting for automatic registration, id to type; AddAutoMatchDungeon
    /// creates it on first use.
    /// </summary>
    Dictionary<uint, DUNGEON_TYPE> mWaitRegisteDic;
    static int mWaitRegisteTimeOut = 1000; 

    /// <summary>
    /// Set by OnEnterDungeon; lets Tick add to UsedTime in the chaos maze as well as in instances.
    /// </summary>
    bool isInChaosMaze = false;

    /// <summary>
    /// The host's percentage of total damage, recomputed from each DPS message and reset to 0 on
    /// entering a dungeon.
    /// </summary>
    public int RealDamageRatio;


    #region AUTOMATCH

    /// <summary>
    /// PlayerPrefs key for the comma-separated ids the player selected for auto-matching;
    /// AUTOMATCH_DELETE_KEY holds the deselected ones. Both lists load on first use and are written
    /// back only by SetAutoMatchPref.
    /// </summary>
    const string AUTOMATCH_SELECT_KEY = "AUTOMATCHSELECT";
    List<uint> mAutoMatch_SelectIds;

    const string AUTOMATCH_DELETE_KEY = "AUTOMATCHDELETE";
    List<uint> mAutoMatch_DeleteIds;

    #endregion

    #region 星星和量人数修改

    /// <summary>
    /// Merges star grades into the map: new ids are added and known ids overwritten, so a later
    /// entry for the same id in one message wins. A null message changes nothing.
    /// </summary>
    public void SetInstanceStarMap(UEGSS2CPlayerInstanceGradesData data)
    {
        if (data == null)
        {
            return;
        }

        for (int i = 0; i < data.count; i++)
        {
            int ivalue = 0;
            if (!mMapInstanceIDStarNum.TryGetValue(data.grades[i].instance_tid, out ivalue))
            {
                mMapInstanceIDStarNum.Add(data.grades[i].instance_tid, (int)data.grades[i].grade);
            }
            else
            {
                mMapInstanceIDStarNum[data.grades[i].instance_tid] = (int)data.grades[i].grade;
            }
        }
    }

    public int GetStarByInstanceID(int iInstanceID)
    {
        int reValue;
        // A missing id leaves reValue at 0 through TryGetValue, so dungeons with no grade count as
        // zero stars.
        mMapInstanceIDStarNum.TryGetValue((uint)iInstanceID, out reValue);

        return reValue;
    }
    #endregion

    public int GetDifficultyResetTime(int difficulty)
    {
        int curTimes = -1;
        // TryGetValue overwrites the -1 with 0 when the difficulty is missing, so a difficulty
        // with no server data reads as 0 resets used.
        mMapDifficultyResetTimes.TryGetValue(difficulty, out curTimes);
        return curTimes;
    }

    public int GetDifficultyMaxResetTime(int difficulty)
    {
        int maxTimes = 0;
        VIP_CONFIG config = (VIP_CONFIG)UEDataUtil.GetVipConfig();
        if (config == null) { return maxTimes; }

        // Missing VIP info counts as level 0. The level indexes level_conf directly, and a level
        // at or beyond its length gives 0 resets.
        int curLevel = UEGlobal.GetVipInfo() != null ? UEGlobal.GetVipInfo().VipLevel : 0;
        if (curLevel >= config.level_conf.Length) {return maxTimes; } 

        // Common and hard share max_dungeon_buy_times, while hell and inferno each have their own
        // limit. DEFULT, PRACTICE and unknown values stay at 0.
        if (difficulty == (int)DUNGEON_GRADE.DUNGEON_GRADE_COMMON ||
            difficulty == (int)DUNGEON_GRADE.DUNGEON_GRADE_HARD
            )
        {
            maxTimes = (int)config.level_conf[curLevel].max_dungeon_buy_times;
        }
        else if (difficulty == (int)DUNGEON_GRADE.DUNGEON_GRADE_HELL)
        {
            maxTimes = (int)config.level_conf[curLevel].hell_instance_reset_time;
        }
        else if (difficulty == (int)DUNGEON_GRADE.DUNGEON_GRADE_INFERNO)
        {
            maxTimes = (int)config.level_conf[curLevel].inferno_instance_reset_time;
        }
        return maxTimes;
    }

    public DungeonCounter GetDailyCounter(uint templId)
    {
        // templId is unsigned, so this rejects only 0.
        if (templId <= 0)
        {
            return null;
        }

        DungeonCounter counter;
        if (mMapDungeonTimes != null)
        {
            // The cached object itself is returned, so callers see later OnDataReceived updates to
            // it.
            if (mMapDungeonTimes.TryGetValue(templId, out counter))
            {
                return counter;
            }
        }

        // On a miss, a new counter with zero runs is returned but not cached. Its limit comes from
        // config, or stays 0 when the template has no config, which CheckDungeonCount treats as no
        // runs left.
        counter = new DungeonCounter();

        DYNAMIC_INSTANCE_CONFIG conf = UEDataUtil.GetDungeonConfig(templId);
        if (conf != null)
        {
            counter.dailyMaxCounter = (int)conf.daily_limit;
        }

        return counter;
    }

    public void OnDataReceived(UEGSS2CPlayerInstanceTimesData data)
    {
        // count1 entries create or update each template's counter, replacing both the done count
        // and the limit read from the current config.
        for (int i = 0; i < data.count1; i++)
        {
            DungeonCounter counter;
            if (!mMapDungeonTimes.TryGetValue(data.InstTimes[i].instance_tid, out counter))
            {
                counter = new DungeonCounter();
                mMapDungeonTimes.Add(data.InstTimes[i].instance_tid, counter);	
            }
            counter.dailyCounter = data.InstTimes [i].daily_times;
            counter.dailyMaxCounter = (int)UEDataUtil.GetDungeonConfig (data.InstTimes [i].instance_tid).daily_limit;
        }

        // count2 entries overwrite the reset count per difficulty; the TryGetValue result only
        // chooses between Add and assignment.
        for (int i = 0; i < data.count2; i++)
        {
            int curTimes = -1;
            if(!mMapDifficultyResetTimes.TryGetValue((int)data.ResetTimes[i].difficulty, out curTimes))
            {
                mMapDifficultyResetTimes.Add((int)data.ResetTimes[i].difficulty, (int)data.ResetTimes[i].reset_times);
            }
            else
            {
                mMapDifficultyResetTimes[(int)data.ResetTimes[i].difficulty] = (int)data.ResetTimes[i].reset_times;
            }
        }

        // The dungeon dialog is refreshed only while it is shown, updating the vital text and the
        // selected cell so new counts appear without reopening it.
        DlgDungeon dlg = UEGlobal.GetUIMan().GetDialog<DlgDungeon>();
        if (dlg != null && dlg.gameObject.activeSelf)
        {
            if (dlg._vitalLabel != null)
            {
                if (UEGlobal.GetHostTreasure() != null)
                {
                    dlg._vitalLabel.text = UEGlobal.GetHostTreasure().GetVitalStr();
                }
            }

            DlgDungeonCell curCell = dlg.GetCurrentSelectCell();
            if (curCell != null)
            {
                curCell.UpdateUI();
            }
        }
    }
    
    public void OnEnterDungeon(int templId, uint countDownTime, uint usedTime, uint dyingTimes, bool isChaosMaze = false)
    {
        // The previous template is kept before switching; OnEnterWorld reads LastTemplID after the
        // host is back outside.
        LastTemplID = CurTemplID;
        CurTemplID = (uint)templId;
        DyingTimes = dyingTimes;
        // Tween flags and the damage ratio start fresh on every entry.
        is_FastTween_First_Play = true;
        is_dyingTween_First_Play = true;

        RealDamageRatio = 0;

        if (UEGlobal.GetHostPlayer() != null)
        {
            UEGlobal.GetHostPlayer().RecordPlayerLevel();
        }

        // Normal dungeons take the countdown and elapsed time from the caller's values. The chaos
        // maze takes its remaining time from UESpecialMapMan and restarts UsedTime at 0, or sets
        // both to 0 when that manager is missing.
        if (!isChaosMaze)
        {
            isInChaosMaze = false;
            CountDownTime = countDownTime;
            UsedTime = usedTime;
        }
        else
        {
            isInChaosMaze = true;
            // 乱斗战场需要特殊处理
            UESpecialMapMan specialMapMan = UEGlobal.GetSpecialMapMan();
            if (specialMapMan != null)
            {
                CountDownTime = (uint)(specialMapMan.GetChaosMazeLeftTime());
                UsedTime = 0;
            }
            else
            {
                CountDownTime = 0;
                UsedTime = 0;
            }
        }

    }
    
    public void OnEnterWorld()
    {
        // Acts only when the host is in neither an instance nor the chaos maze map.
        if (!UEPlayerUtil.IsHostInInstance() && !UEPlayerUtil.IsHostInChaosMazeMap())
        {
            DYNAMIC_INSTANCE_CONFIG config = UEDataUtil.GetDungeonConfig((uint)LastTemplID);
            UEClientSpecialConf clientConf = UEGlobal.GetClientSpecialConf();
            UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();

            // All three lookups must succeed; then the previous template's type decides. PVP opens
            // DlgArenaOffLine once the host level reaches OpenArenaOffLinelevel. APOCALYPSE_MAZE
            // calls the maze manager's OnBackToGlobalWorld. Other types do nothing.
            if (config != null && clientConf != null && hostPlayer != null)
            {
                if (config.type == (int)DUNGEON_TYPE.PVP)
                {
                    if (hostPlayer.Level >= clientConf.OpenArenaOffLinelevel)
                    {
                        UEGlobal.GetUIMan().OpenDialog<DlgArenaOffLine>(false);
                    }
                }
                else if (config.type == (int)DUNGEON_TYPE.APOCALYPSE_MAZE) // 末日试炼
                {
                    UEHostApocalypseMaze apocalypseMazeMan = UEGlobal.GetApocalypseMazeMan();
                    if (apocalypseMazeMan != null)
                    {
                        apocalypseMazeMan.OnBackToGlobalWorld();
                    }
                }
            }
        }
    }
    
    public void EndDungeon()
    {
        // Pausing the stay counter stops Tick from counting down or refreshing result text until a
        // new SetCounterInfo call.
        mStayCounter.pause = true;
        is_FastTween_First_Play = true;
        is_dyingTween_First_Play = true;
        // Clears any pending tower result, so a ShowTowerResult reply that arrives later is
        // ignored.
        ResetTowerRecordInfo();

        DlgInstanceResult dlg = UEGlobal.GetUIMan().GetDialog<DlgInstanceResult>();
        if (dlg != null) {
            dlg.Close();
        }

        DlgArenaResult dlgArena = UEGlobal.GetUIMan().GetDialog<DlgArenaResult>();
        if (dlgArena != null) {
            dlgArena.Close();
        }

        DlgHundredTowerTime towerTime = UIManager.Instance.GetDialog<DlgHundredTowerTime>();
        if (towerTime != null) {
            towerTime.Close();
        }

        DlgApocalypseMazeResult apocalypseMaze = UIManager.Instance.GetDialog<DlgApocalypseMazeResult>();
        if (apocalypseMaze != null) {
            apocalypseMaze.Close();
        }

        // Entries are removed but the list object stays, so SortBattleInfo still works after the
        // dungeon ends.
        if (battleInfos != null) { 
            battleInfos.Clear(); 
        }
    }

    /// <summary>
    /// Price of the given reset number, counted from 1: times 1 reads price_conf[0], and times 3
    /// with five prices reads price_conf[2]. A times of 0 or less or past the table, a grade
    /// without a price table, or a missing config all give 0.
    /// </summary>
    public int GetResetPrice(DUNGEON_GRADE difficult, int times)
    {
        var specialIdConfig = UEDataUtil.GetSpecialIDConfig();
        Int32 price = 0;

        if (specialIdConfig != null)
        {
            DUNGEON_TIMES_PRICE_CONFIG priceConfig = null;
            DATA_TYPE datatype;
            // Each grade reads its own price-table id from the special-id config; at most one of
            // these branches matches.
            if (difficult == DUNGEON_GRADE.DUNGEON_GRADE_COMMON)
            {
                priceConfig = UEGlobal.GetDataMan().GetData((uint)specialIdConfig.reset_normal_instanc_cash_tid, ID_SPACE.ID_SPACE_CONFIG, out datatype) as DUNGEON_TIMES_PRICE_CONFIG;
            }

            if (difficult == DUNGEON_GRADE.DUNGEON_GRADE_HARD)
            {
                priceConfig = UEGlobal.GetDataMan().GetData((uint)specialIdConfig.reset_hero_instance_cash_tid, ID_SPACE.ID_SPACE_CONFIG, out datatype) as DUNGEON_TIMES_PRICE_CONFIG;
            }

            if (difficult == DUNGEON_GRADE.DUNGEON_GRADE_HELL)
            {
                priceConfig = UEGlobal.GetDataMan().GetData((uint)specialIdConfig.reset_hell_instance_cash_tid, ID_SPACE.ID_SPACE_CONFIG, out datatype) as DUNGEON_TIMES_PRICE_CONFIG;
            }

            if (difficult == DUNGEON_GRADE.DUNGEON_GRADE_INFERNO)
            {
                priceConfig = UEGlobal.GetDataMan().GetData((uint)specialIdConfig.reset_inferno_instance_cash_tid, ID_SPACE.ID_SPACE_CONFIG, out datatype) as DUNGEON_TIMES_PRICE_CONFIG;
            }

            if (priceConfig != null)
            {
                if (times > 0 && times <= priceConfig.price_conf.Length)
                {
                    price = priceConfig.price_conf[times - 1];
                }
            }
        }

        return price;
    }

    /// <summary>
    /// Localized label for the four playable grades; DEFULT, PRACTICE and other values give an
    /// empty string.
    /// </summary>
    public string GetDifficultyStr(DUNGEON_GRADE difficulty)
    {
        if (difficulty == DUNGEON_GRADE.DUNGEON_GRADE_COMMON)
        {
            return UEGlobal.GetString("NORMAL");
        }
        else if (difficulty == DUNGEON_GRADE.DUNGEON_GRADE_HARD)
        {
            return UEGlobal.GetString("HARD");
        }
        else if (difficulty == DUNGEON_GRADE.DUNGEON_GRADE_HELL)
        {
            return UEGlobal.GetString("HELL");
        }
        else if (difficulty == DUNGEON_GRADE.DUNGEON_GRADE_INFERNO)
        {
            return UEGlobal.GetString("INFERNO");
        }

        return string.Empty;
    }

    /// <summary>
    /// Only SINGLE and TEAM dungeons with a non-default difficulty get the formatted name, with the
    /// name as argument 0 and the grade label as argument 1. Every other config returns its plain
    /// name, and null returns an empty string.
    /// </summary>
    public string GetNameWithDiffculty(DYNAMIC_INSTANCE_CONFIG config)
    {
        if (config == null) {return string.Empty; }

        if (config.difficulty != (int)DUNGEON_GRADE.DUNGEON_GRADE_DEFULT)
        {
            if (config.type == (int)DUNGEON_TYPE.SINGLE || config.type == (int)DUNGEON_TYPE.TEAM)
            {
                return string.Format(UEGlobal.GetString("TEAM_MATCH_DIFFICULT_NAME"), config.name, GetDifficultyStr((DUNGEON_GRADE)config.difficulty));
            }
            else
            {
                return config.name;
            }
        }
        return config.name;
    }

    public bool CheckDungeonReset(uint dungeonId, bool showNotify)
    {
        DYNAMIC_INSTANCE_CONFIG conf = UEDataUtil.GetDungeonConfig(dungeonId);
        // Dungeons without a difficulty cannot be reset; the notice appears only when requested.
        if (conf == null || conf.difficulty == (int)DUNGEON_GRADE.DUNGEON_GRADE_DEFULT)
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("DUNGEON_RESET_ERRO"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }

        DungeonCounter counter = GetDailyCounter(dungeonId);
        // A reset is offered only once today's runs are used up; with runs left it returns false
        // without a notice. With 2 of 3 runs done it stops here, and with 3 of 3 it goes on.
        if (counter.dailyCounter < counter.dailyMaxCounter) { return false;} 

        int curTimes = GetDifficultyResetTime(conf.difficulty);
        int maxTime = GetDifficultyMaxResetTime(conf.difficulty);

        // Reset limit: with 1 reset used of 2 allowed it goes on, and with 2 of 2 it stops. A
        // difficulty with no server data counts as 0 used.
        if (curTimes >= maxTime)
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("NOT_ENOUGH_NUM"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }

        UEHostTreasure mTs = UEGlobal.GetHostTreasure();
        if (mTs == null) { return false; }

        // Price of the next reset, which is the used count + 1. CheckCash decides whether the host
        // can pay and shows its own notice when showNotify is set.
        Int64 price = GetResetPrice((DUNGEON_GRADE)conf.difficulty, GetDifficultyResetTime(conf.difficulty) + 1);
        Int64 diff = 0;

        if (!mTs.CheckCash(price, ref diff, true, showNotify))
        {
            return false;
        }

        return true;
    }
    
    public bool CheckDungeonEnterState(int dungeonId, bool showNotify)
    {
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player == null) return false;
        
        // Entry is refused outside the normal bind mode and while the host is in the path-move
        // state; each refusal shows its notice only when showNotify is set.
        if (player.BindMode != E_BIND_MODE.E_BIND_MODE_NORMAL)
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("DUNGEON_BIND_MODE_ERROR"), DlgTipMan.MessageType.ERROR);
            }
            
            return false;
        }

        UEHostState state = player.FSM.curState as UEHostState;

        if (state.idState == STATE_ID.STATE_PATHMOVE)
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("DUNGEON_PATH_MOVE_ERROR"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }

        return true;
    }

    public bool CheckDungeonVital(uint dungeonId, bool showNotify)
    {
        DYNAMIC_INSTANCE_CONFIG conf = UEDataUtil.GetDungeonConfig(dungeonId);
        // The id overload always uses the pop-up form when a notice is shown.
        return CheckDungeonVital(conf, showNotify, true);
    }
    
    public bool CheckDungeonVital(DYNAMIC_INSTANCE_CONFIG config, bool showNotify, bool popUp)
    {
        if (config == null)
        {
            return false;
        }

        // The required vital comes from the dungeon's wipe-out config; if that config or the host
        // treasure is missing, the check passes.
        COPY_WIPEOUT_CONFIG conf = UEDataUtil.GetDungeonWipeoutConfig(config.copy_wipeout_id);
        UEHostTreasure treasure = UEGlobal.GetHostTreasure ();

        if (conf != null && treasure != null)
        {
            if (conf.require_vital > treasure.CurVital)
            {
                if (showNotify)
                {
                    // popUp picks a yes/no box whose OK button opens DlgStrengthPoint through
                    // CallbackVital; otherwise a plain error notice is shown.
                    if (popUp)
                    {
                        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO , string.Format(UEGlobal.GetString("BUY_VITAL"), GetNameWithDiffculty(config)), 
                            string.Empty, CallbackVital);
                    }
                    else
                    {
                        UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("DUNGEON_ERRO_NOT_VITAL"), GetNameWithDiffculty(config)), DlgTipMan.MessageType.ERROR);
                    }
                }
                return false;
            }
        }
        return true;
    }
    
    public bool CheckDungeonTicket(uint dungeonId, bool showNotify)
    {
        DYNAMIC_INSTANCE_CONFIG conf = UEDataUtil.GetDungeonConfig(dungeonId);
        return CheckDungeonTicket(conf, showNotify);
    }
    
    public bool CheckDungeonTicket(DYNAMIC_INSTANCE_CONFIG config, bool showNotify)
    {
        if (config == null) return false;
        
        // No premise item means no ticket is needed. The held count comes from the pack set, or is
        // 0 when it is missing. An item id with no item info skips the check, so only a known item
        // whose required count exceeds the held amount fails.
        if (config.premise_item != null)
        {
            int itemNum = UEGlobal.GetHostPackSet () == null ? 0 : 
                UEGlobal.GetHostPackSet().GetItemNum((uint)config.premise_item.id, true);

            UEIvtrItem item = UEDataUtil.GetIvrtInfo((uint)config.premise_item.id);
            if (item != null)
            {
                if (config.premise_item.count > itemNum)
                {
                    if (showNotify)
                    {
                        UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("NOT_ENOUGH_PREMISE"), item.Name, config.premise_item.count, GetNameWithDiffculty(config)), DlgTipMan.MessageType.ERROR);
                    }

                    return false;
                }
            }
        }

        return true;
    }

    public void CallbackVital(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        // Only the OK button opens DlgStrengthPoint; the extra info arguments are not read.
        if (btn == DlgMsgBox.MB_BUTTON.OK)
        {
            UEGlobal.GetUIMan().OpenDialog<DlgStrengthPoint>(false);
        }
    }

    public bool CheckDungeonOpen(int dungeonId, bool showNotify)
    {
        DYNAMIC_INSTANCE_CONFIG conf = UEDataUtil.GetDungeonConfig((uint)dungeonId);
        return CheckDungeonOpen(conf, showNotify);
    }
    
    public bool CheckDungeonOpen(DYNAMIC_INSTANCE_CONFIG config, bool showNotify)
    {
        if (config == null) return false;
        
        UEHostPlayer host = UEGlobal.GetHostPlayer ();
        // The level gate compares config.level with the host level. Predecessor stars decide next,
        // and their notice text comes from PreDungeonStarReach.
        if (config.level > host.Level) 
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("DUNGEON_ERRO_MIN_LEVEL_SELF"),  GetNameWithDiffculty (config), config.min_player_level), DlgTipMan.MessageType.ERROR);
            }

            return false;
        }
        
        bool isReached = false;
        string notifyStr = string.Empty;
        PreDungeonStarReach(config, ref isReached, ref notifyStr);
        
        if (!isReached)
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(notifyStr, DlgTipMan.MessageType.ERROR);
            }
            return false;
        }
        
        return true;
    }
    
    public bool CheckDungeonInOpenTime(uint dungeonId, bool showNotify)
    {
        DYNAMIC_INSTANCE_CONFIG conf = UEDataUtil.GetDungeonConfig(dungeonId);
        return CheckDungeonInOpenTime(conf, showNotify);
    }

    public bool CheckDungeonInOpenTime(DYNAMIC_INSTANCE_CONFIG config, bool showNotify)
    {
        if (UEGlobal.GetGame () == null)
        {
            return false;
        }

        // Open times are checked against the server's local time from the game object.
        DateTime localTime = UEGlobal.GetGame().GetServLocalTime();
        int remainTime = 0;

        // UETimeUtil.InOpenTime fills remainTime. When the dungeon is closed, 0 selects the
        // "closed" notice and a positive value selects the "not open yet" notice, with the
        // remaining time formatted by UIUtility.TimeToString2.
        bool inMap = UETimeUtil.InOpenTime(localTime, config.openTimes, ref remainTime);

        if (!inMap && showNotify)
        {
            if (remainTime == 0)
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("DUNGEON_ERRO_TIME_CLOSE"),  GetNameWithDiffculty (config)), DlgTipMan.MessageType.ERROR);
            }
            else
            {
                string remainStr = UIUtility.TimeToString2(remainTime);
                
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("DUNGEON_ERRO_TIME_NOT_OPEN"),  GetNameWithDiffculty (config), remainStr), DlgTipMan.MessageType.ERROR);
            }
        }
        
        return inMap;
    }
    
    public void PreDungeonStarReach(int dungeonId, ref bool isReached, ref string notifyStr)
    {
        // When the template has no config, both ref values are left as the caller set them.
        DYNAMIC_INSTANCE_CONFIG conf = UEDataUtil.GetDungeonConfig((uint)dungeonId);
        
        if (conf != null)
        {
            PreDungeonStarReach(conf, ref isReached, ref notifyStr);
        }
    }
    
    public void PreDungeonStarReach(DYNAMIC_INSTANCE_CONFIG config, ref bool isReached, ref string notifyStr)
    {
        if (config == null)
        {
            return;
        }

        // Starts as reached. Each premise with a non-zero id must have at least its required
        // stars, and the loop stops at the first premise that falls short.
        isReached = true;

        if (config.premise_dungeon != null)
        {
            for (int i = 0; i < config.premise_dungeon.Length; i++)
            {
                if (config.premise_dungeon [i].premise_dungeon_id != 0)
                {
                    DYNAMIC_INSTANCE_CONFIG cfg = UEDataUtil.GetDungeonConfig((uint)config.premise_dungeon[i].premise_dungeon_id);
                    
                    if (cfg != null)
                    {
                        // The notice text is rewritten for each premise checked. On failure it
                        // names the premise that failed; on success it is left naming the last
                        // premise checked.
                        notifyStr = string.Format(UEGlobal.GetString("TEAM_PRE_INSTANCE_STAR_LESS"), GetNameWithDiffculty (config), GetNameWithDiffculty(cfg));
                    }
                    
                    // Premises with no grade read as 0 stars: a premise needing 3 stars fails with
                    // 2 recorded and passes with 3.
                    int curStar = GetStarByInstanceID(config.premise_dungeon[i].premise_dungeon_id);
                    if (curStar < config.premise_dungeon[i].premise_dungeon_score)
                    {
                        isReached = false;
                        break;
                    }
                } 
            }
        }
    }
    
    public bool CheckDungeonLv(DYNAMIC_INSTANCE_CONFIG config, bool showNotify)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer ();
        if (config == null || host == null) { return false;}
        
        string notify = string.Empty;
        // The host level must lie between the minimum and the maximum; a maximum of 0 or less
        // means no upper limit.
        if (host.Level < config.min_player_level)
        {
            //个人不满足等级限制
            if (showNotify)
            {
                notify = string.Format(UEGlobal.GetString("DUNGEON_ERRO_MIN_LEVEL_SELF"), 
                    GetNameWithDiffculty (config), config.min_player_level);
                
                UEGlobal.ShowNotify(notify, DlgTipMan.MessageType.ERROR);
            }
            return false;
        }
        else if (config.max_player_level > 0 && host.Level > config.max_player_level)
        {
            //个人不满足等级限制
            if (showNotify)
            {
                notify = string.Format(UEGlobal.GetString("DUNGEON_ERRO_MAX_LEVEL_SELF"), 
                    GetNameWithDiffculty (config), config.max_player_level);
                
                UEGlobal.ShowNotify(notify, DlgTipMan.MessageType.ERROR);
            }
            return false;
        }
        
        //队友的等级
        if (config.type == (int)DUNGEON_TYPE.TEAM || 
            config.type == (int)DUNGEON_TYPE.ARENA3V3 || config.type == (int)DUNGEON_TYPE.BLOODARENA)
        {
            // For TEAM, ARENA3V3 and BLOODARENA, every member in host.Team is held to the same
            // range. The first member out of range is named in the notice and ends the check.
            // Without a team, only the host is checked.
            if (host.Team != null)
            {
                for (int i = 0; i < host.Team.memberList.Count; i++)
                {
                    if (host.Team.memberList[i].level < config.min_player_level)
                    {
                        if (showNotify)
                        {
                            notify = string.Format(UEGlobal.GetString("DUNGEON_ERRO_MIN_LEVEL_MEMBER"), 
                                host.Team.memberList[i].name.getString("UNICODE"), 
                                GetNameWithDiffculty (config), config.min_player_level);
                            
                            UEGlobal.ShowNotify(notify, DlgTipMan.MessageType.ERROR);
                        }
                        return false;
                    }
                    else if (config.max_player_level > 0 && host.Team.memberList[i].level > config.max_player_level)
                    {
                        if (showNotify)
                        {
                            notify =  string.Format(UEGlobal.GetString("DUNGEON_ERRO_MAX_LEVEL_MEMBER"), 
                                host.Team.memberList[i].name.getString("UNICODE"), 
                                GetNameWithDiffculty(config), config.max_player_level);
                            
                            UEGlobal.ShowNotify(notify, DlgTipMan.MessageType.ERROR);
                        }
                        return false;
                    }
                }
            }
        }
        
        return true;
    }
    
    public bool CheckDungeonCount(uint dungeonId, bool showNotify)
    {
        DungeonCounter counter = GetDailyCounter(dungeonId);
        // At or past the limit fails: 3 of 3 fails and 2 of 3 passes. A template without config
        // has limit 0 and always fails.
        if (counter.dailyCounter >= counter.dailyMaxCounter)
        {
            if (showNotify)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("DUNGEON_ERRO_COUNT"), DlgTipMan.MessageType.ERROR);
            }
            return false;
        }
        
        return true;
    }

    public DUNGEON_REGISTE_RESULT CheckRegister(uint dungeonId, bool showNotify, bool popBuyVital = true)
    {
        // The gates run in a fixed order and the first failure is returned, so later checks and
        // their notices are skipped.
        DYNAMIC_INSTANCE_CONFIG config = UEDataUtil.GetDungeonConfig(dungeonId);
        UEHostPlayer host = UEGlobal.GetHostPlayer();

        if (config == null || host == null) 
        {
            return DUNGEON_REGISTE_RESULT.OTHER;
        }

        // These three location checks show their notice even when showNotify is false.
        if (UEPlayerUtil.IsHostInInstance())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("DUNGEON_ERRO_IN_DUNGEON"), DlgTipMan.MessageType.ERROR);
            return DUNGEON_REGISTE_RESULT.IN_DUNGEON;
        }

        if (UEPlayerUtil.IsHostInChaosMazeMap() )
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_CURRENT_PLACE_REGISTER_FORBID"), DlgTipMan.MessageType.ERROR);
            return DUNGEON_REGISTE_RESULT.OTHER;
        }

        if (host.IsInParade())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("DUNGEON_ERRO_PARADE"), DlgTipMan.MessageType.ERROR);
            return DUNGEON_REGISTE_RESULT.OTHER;
        }

        //申请组队副本相关(加大类）
        if (GetDungeonReisterType((DUNGEON_TYPE)config.type) == DUNGEON_REGISTE_TYPE.SINGE_LEADER && 
            config.min_team_members > 1 && host.Team != null && 
            host.Team.GetLeaderId() != host.CID)
        {
            // Reached for leader-registered types that need more than one member, when the host is
            // in a team but is not its leader. A host without a team passes this check.
            if (showNotify)
            {
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("DUNGEON_ERRO_LEADER_CAN"), GetNameWithDiffculty (config)), DlgTipMan.MessageType.ERROR);
            }
            return DUNGEON_REGISTE_RESULT.ONLY_LEADER;
        }

        if (!CheckDungeonOpen(config, showNotify))
        {
            return DUNGEON_REGISTE_RESULT.NO_OPEN;
        }

        if (!CheckDungeonInOpenTime(config, showNotify))
        {
            return DUNGEON_REGISTE_RESULT.NOT_INT_OPEN_TIME;
        }

        if (!CheckDungeonLv(config, showNotify))
        {
            return DUNGEON_REGISTE_RESULT.ERRO_LV;
        }

        if (config.type == (int)DUNGEON_TYPE.BATTLE)
        {
            // For BATTLE a held ticket stands in for vital. The ticket check runs first without a
            // notice, and vital is checked and reported only when no ticket is held, so
            // VITAL_NOT_ENOUGH comes back only when both fail.
            if (!CheckDungeonTicket(config, false) && !CheckDungeonVital(config, showNotify, popBuyVital))
            {
                return DUNGEON_REGISTE_RESULT.VITAL_NOT_ENOUGH;
            }
        }
        else
        {
            // Other types need both the ticket and the vital; a missing ticket is reported before
            // vital is looked at.
            if (!CheckDungeonTicket(config, showNotify))
            {
                return DUNGEON_REGISTE_RESULT.TICKET_NOT_ENOUGH;
            }

            if (!CheckDungeonVital(config, showNotify, popBuyVital))
            {
                return DUNGEON_REGISTE_RESULT.VITAL_NOT_ENOUGH;
            }
        }

        if (!CheckDungeonCount(config.id, showNotify))
        {
            return DUNGEON_REGISTE_RESULT.DAILY_COUNTER_NOT_ENOUGH;
        }

        UEHostInteratorMan hostInterator = UEGlobal.GetHostInteratorMan();
        // During a PVP interaction, or when the interactor manager is missing, type 0 (SINGLE) and
        // TOWER dungeons are refused; other types pass.
        if (hostInterator == null || hostInterator.IsInPVPInteraction())
        {
            if (config.type == 0 || config.type == (int)DUNGEON_TYPE.TOWER)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("DUNGEON_ERRO_PVP"), DlgTipMan.MessageType.ERROR);
                return DUNGEON_REGISTE_RESULT.OTHER;
            }
        }
        
        return DUNGEON_REGISTE_RESULT.REGISTE_OK;
    }

    public DUNGEON_REGISTE_TYPE GetDungeonReisterType(DUNGEON_TYPE dungeonType)
    {
        if (dungeonType == DUNGEON_TYPE.TEAM ||
            dungeonType == DUNGEON_TYPE.ARENA3V3 ||
            dungeonType == DUNGEON_TYPE.BLOODARENA)
        {
            return DUNGEON_REGISTE_TYPE.SINGE_LEADER;
        }
        return DUNGEON_REGISTE_TYPE.SINGE;
    }

    public void AddAutoMatchDungeon(uint dungeonId, DUNGEON_TYPE type)
    {
        if (mWaitRegisteDic == null)
        {
            mWaitRegisteDic = new Dictionary<uint, DUNGEON_TYPE>();
        }

        // An id already queued keeps its first type, and later adds for it are ignored.
        if (!mWaitRegisteDic.ContainsKey(dungeonId))
        {
            mWaitRegisteDic[dungeonId] = type;
        }
    }

    public void ReduceAutoMathDungeon(uint dungeonId)
    {
        if (mWaitRegisteDic != null && mWaitRegisteDic.ContainsKey(dungeonId))
        {
            mWaitRegisteDic.Remove(dungeonId);
        }
    }

    // 申请副本
    public void AutoMatchDungeon()
    {
        // Handles only the first entry the dictionary enumerates, and Dictionary does not define
        // that order. Entries that fail the checks or are already registered are removed, and the
        // method recurses to the next. An entry passed to DoRegister stays queued. If no platform
        // manager exists for its type, the entry is left as is and processing stops.
        if (mWaitRegisteDic != null && mWaitRegisteDic.Count > 0)
        {
            var it = mWaitRegisteDic.GetEnumerator();
            it.MoveNext();

            // Notices are shown, but with popBuyVital false a vital shortage gives a notice
            // instead of the purchase pop-up.
            DUNGEON_REGISTE_RESULT res = CheckRegister(it.Current.Key, true, false);

            if (res == DUNGEON_REGISTE_RESULT.REGISTE_OK)
            {
                UETeamPlatformBaseMan man = UETeamPlatformBaseMan.GetTeamPlatformManByDungeon(it.Current.Value);
                if (man != null)
                {
                    if (man.RegisterContain(it.Current.Key))
                    {
                        //正在申请，则清除
                        mWaitRegisteDic.Remove(it.Current.Key);
                        AutoMatchDungeon();
                    }
                    else
                    {
                        man.DoRegister(it.Current.Key, TEAM_OPTION.TEAM_OPTION_MATCH);
                    }
                }
            }
            else
            {
                // A used-up daily count gets an extra notice naming the dungeon.
                if (res == DUNGEON_REGISTE_RESULT.DAILY_COUNTER_NOT_ENOUGH)
                {
                    DYNAMIC_INSTANCE_CONFIG config = UEDataUtil.GetDungeonConfig(it.Current.Key);
                    UEGlobal.ShowNotify(
                        string.Format(UEGlobal.GetString("DUNGEON_COUNT_LIMTI"), GetNameWithDiffculty(config)),
                        DlgTipMan.MessageType.ERROR
                    );
                }
                mWaitRegisteDic.Remove(it.Current.Key);
                AutoMatchDungeon();
            }
        }
    }

    public int GetCurDungeonDifficult()
    {
        // Returns the type value of the current template's config, or -1 when no config exists.
        DYNAMIC_INSTANCE_CONFIG curConfig = UEDataUtil.GetDungeonConfig(CurTemplID);
        if (curConfig != null)
        {
            return curConfig.type;
        }
        return -1;
    }

    public static string GetDungeonIcon(DUNGEON_TYPE dungeonType, bool isRandom)
    {
        // The random flag takes priority over the type, and types without a case get an empty
        // string. ARENA3V3, BATTLE, CHAOS_WAR and BLOODARENA share one sprite.
        if (isRandom)
        {
            return "menu_random_ico";
        }

        string icon = string.Empty;
        switch (dungeonType)
        {
            case DUNGEON_TYPE.TASK:
                icon = "menu_leftblock_activity_btn_fg";
                break;
            case DUNGEON_TYPE.TEAM:
                icon = "menu_rightblock_dungeon_btn_fg";
                break;
            case DUNGEON_TYPE.ARENA3V3:
                icon = "menu_rightblock_pvp_btn_fg";
                break;
            case DUNGEON_TYPE.BATTLE:
                icon = "menu_rightblock_pvp_btn_fg";
                break;
            case DUNGEON_TYPE.CHAOS_WAR:
                icon = "menu_rightblock_pvp_btn_fg";
                break;
            case DUNGEON_TYPE.BLOODARENA:
                icon = "menu_rightblock_pvp_btn_fg";
                break;
        }

        return icon;
    }

    public void AddAutoMatchSelectPref(uint dungeonId)
    {
        // Moves an id into the selected list and out of the deselected one. Both are loaded from
        // PlayerPrefs first if needed, and the getters assign the fields, so the lists are
        // non-null afterwards. Changes stay in memory until SetAutoMatchPref.
        if (mAutoMatch_SelectIds == null)
        {
            GetAutoMatchSelectPref();
        }

        if (!mAutoMatch_SelectIds.Contains(dungeonId))
        {
            mAutoMatch_SelectIds.Add(dungeonId);
        }

        if (mAutoMatch_DeleteIds == null)
        {
            GetAutoMatchDeletePref();
        }

        if (mAutoMatch_DeleteIds.Contains(dungeonId))
        {
            mAutoMatch_DeleteIds.Remove(dungeonId);
        }
    }

    public void ReduceAutoDeletePref(uint dungeonId)
    {
        // The inverse of AddAutoMatchSelectPref: the id leaves the selected list and joins the
        // deselected one, so these two methods never leave it in both.
        if (mAutoMatch_SelectIds == null)
        {
            GetAutoMatchSelectPref();
        }

        if (mAutoMatch_SelectIds.Contains(dungeonId))
        {
            mAutoMatch_SelectIds.Remove(dungeonId);
        }

        if (mAutoMatch_DeleteIds == null)
        {
            GetAutoMatchDeletePref();
        }

        if (!mAutoMatch_DeleteIds.Contains(dungeonId))
        {
            mAutoMatch_DeleteIds.Add(dungeonId);
        }
    }

    public List<uint> GetAutoMatchSelectPref()
    {
        // Loads once and then returns the same list, so callers that modify the returned list
        // change the stored selection.
        if (mAutoMatch_SelectIds == null)
        {
            mAutoMatch_SelectIds = new List<uint>();

            if (PlayerPrefs.HasKey(AUTOMATCH_SELECT_KEY))
            {
                string str = PlayerPrefs.GetString(AUTOMATCH_SELECT_KEY, string.Empty);
                // Pieces that fail uint.TryParse are dropped, so "12,,x,7" loads as 12 and 7;
                // duplicates are kept.
                string[] strArr = str.Split(new char[] {','});

                for (int i = 0; i < strArr.Length; i++)
                {
                    uint tmp = 0;
                    if (uint.TryParse(strArr[i], out tmp))
                    {
                        mAutoMatch_SelectIds.Add(tmp);
                    }
                }
            }

        }
        return mAutoMatch_SelectIds;
    }
    
    public List<uint> GetAutoMatchDeletePref()
    {
        // The same one-time load as GetAutoMatchSelectPref, for the deselected-ids key.
        if (mAutoMatch_DeleteIds == null)
        {
            mAutoMatch_DeleteIds = new List<uint>();
            
            if (PlayerPrefs.HasKey(AUTOMATCH_DELETE_KEY))
            {
                string str = PlayerPrefs.GetString(AUTOMATCH_DELETE_KEY, string.Empty);
                string[] strArr = str.Split(new char[] { ',' });
                
                for (int i = 0; i < strArr.Length; i++)
                {
                    uint tmp = 0;
                    if (uint.TryParse(strArr[i], out tmp))
                    {
                        mAutoMatch_DeleteIds.Add(tmp);
                    }
                }
            }
        }
        return mAutoMatch_DeleteIds;
    }

    public void SetAutoMatchPref()
    {
        // Writes each loaded list as ids joined by commas, so 12 and 7 become "12,7". An empty
        // list writes an empty string, and a list never loaded leaves its stored value unchanged.
        string str = string.Empty;
        if (mAutoMatch_SelectIds != null)
        {
            for (int i = 0; i < mAutoMatch_SelectIds.Count; i++)
            {
                if (i == mAutoMatch_SelectIds.Count - 1)
                {
                    str += mAutoMatch_SelectIds[i].ToString();
                }
                else
                {
                    str += mAutoMatch_SelectIds[i].ToString() + ",";
                }
            }
            
            PlayerPrefs.SetString(AUTOMATCH_SELECT_KEY, str); 
        }

        string str2 = string.Empty;
        if (mAutoMatch_DeleteIds != null)
        {
            for (int i = 0; i < mAutoMatch_DeleteIds.Count; i++)
            {
                if (i == mAutoMatch_DeleteIds.Count - 1)
                {
                    str2 += mAutoMatch_DeleteIds[i].ToString();
                }
                else
                {
                    str2 += mAutoMatch_DeleteIds[i].ToString() + ",";
                }
            }
            
            PlayerPrefs.SetString(AUTOMATCH_DELETE_KEY, str2); 
        }
    }

    // 符文塔的数据
    private Dictionary<DUNGEON_TOWER_MODE, List<UEGSS2CTowerRe.TowerLayerInfo>> mTowerinfo = new Dictionary<DUNGEON_TOWER_MODE, List<UEGSS2CTowerRe.TowerLayerInfo>>();
    /// <summary>
    /// The last raw tower message per mode, indexed by the mode value. A slot stays null until
    /// OnTowerInfoRe receives that mode, and mTowerinfo holds the per-mode layer list built from
    /// it.
    /// </summary>
    private UEGSS2CTowerRe[] mTowerserverData = new UEGSS2CTowerRe[(int)(DUNGEON_TOWER_MODE.Count)];
    public void OnTowerInfoRe(UEGSS2CTowerRe cmd)
    {
        if (cmd == null || mTowerinfo == null){return;}

        // Modes outside Normal..Challenge are ignored, so cmd.mode stays within mTowerserverData's
        // bounds.
        if (cmd.mode <= (int)DUNGEON_TOWER_MODE.Invalid || cmd.mode >= (int)DUNGEON_TOWER_MODE.Count) { return;}

        List<UEGSS2CTowerRe.TowerLayerInfo> list = null;

        if (mTowerinfo.ContainsKey((DUNGEON_TOWER_MODE)cmd.mode))
        {
            list = mTowerinfo[(DUNGEON_TOWER_MODE)cmd.mode];
        }

        // The same list object is reused for each mode and filled in place.
        if (list == null)
        {
            list = new List<UEGSS2CTowerRe.TowerLayerInfo>();
            mTowerinfo.Add((DUNGEON_TOWER_MODE)cmd.mode, list);
        }

        mTowerserverData[cmd.mode] = cmd;

        // With no layers in the message the previous list is kept unchanged, though the raw
        // message above has already been replaced.
        if (cmd.Layer_num > 0 && cmd.TowerInfos != null && cmd.TowerInfos.Length > 0)
        {
            int fastPassTimeLay = 0;

            // Challenge mode starts the copy at the first layer with a positive fasttime. If none
            // has one, or in Normal mode, it starts at 0.
            if (cmd.mode == (int)DUNGEON_TOWER_MODE.Challenge)
            {
                for (int i = 0; i < cmd.TowerInfos.Length; i++)
                {
                    if (cmd.TowerInfos[i] != null)
                    {
                        if (cmd.TowerInfos[i].fasttime > 0)
                        {
                            fastPassTimeLay = i;
                            break;
                        }
                    }
                }
            }

            // The list is rebuilt in reverse array order, from the last entry down to the start
            // index, skipping nulls. Five entries with a start of 1 give the list order 4, 3, 2,
            // 1, so list positions do not match array indices.
            list.Clear();
            if (fastPassTimeLay >= 0 && fastPassTimeLay < cmd.TowerInfos.Length)
            {
                for (int i = cmd.TowerInfos.Length - 1; i >= fastPassTimeLay; --i)
                {
                    if (cmd.TowerInfos[i] != null)
                    {
                        list.Add(cmd.TowerInfos[i]);
                    }
                }
            }
        }
    }

    public void OnBuyTowerTicketRe(UEGSS2CBuyTowerChallengeTimeRe cmd)
    {
        // On success, updates the buy limit and resist time of the stored Challenge message;
        // OnTowerInfoRe must already have stored that mode.
        if (cmd != null && cmd.retcode == 0)
        {
            if (mTowerserverData != null &&
                mTowerserverData.Length > (int)DUNGEON_TOWER_MODE.Challenge)
            {
                mTowerserverData[(int)DUNGEON_TOWER_MODE.Challenge].challenge_buy_limit = cmd.challenge_buy_limit;
                mTowerserverData[(int)DUNGEON_TOWER_MODE.Challenge].challenge_resist_time = cmd.challenge_resist_time;
            }
        }
    }

    public UEGSS2CTowerRe GetTowerServerData(DUNGEON_TOWER_MODE mode = DUNGEON_TOWER_MODE.Normal)
    {
        // Returns null for an out-of-range mode or a mode whose message has not arrived yet.
        if (mTowerserverData == null ||
            mTowerserverData.Length <= (int)mode ||
            (int)mode <= (int)UEDungeon.DUNGEON_TOWER_MODE.Invalid ||
            (int)mode >= (int)UEDungeon.DUNGEON_TOWER_MODE.Count) { return null; }
        return mTowerserverData[(int)mode];
    }

    public int GetHostPlayerTowerMostLayer(DUNGEON_TOWER_MODE mode = DUNGEON_TOWER_MODE.Normal)
    {
        // Scans the stored list from its last position down and returns the first position with a
        // positive fasttime, so times 0, 40, 0 give 1. Returns -1 when there is no list or no such
        // entry.
        if (mTowerinfo == null) { return -1; }

        if (!mTowerinfo.ContainsKey(mode)) { return -1; }

        List<UEGSS2CTowerRe.TowerLayerInfo> layerInfos = mTowerinfo[mode];
        if (layerInfos == null) { return -1; }
        for (int i = layerInfos.Count - 1; i >= 0; --i)
        {
            if (layerInfos[i] != null)
            {
                if (layerInfos[i].fasttime > 0)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    public int GetHostPlayerTowerLayerPassTime(int layer, DUNGEON_TOWER_MODE mode = DUNGEON_TOWER_MODE.Normal)
    {
        // Reads fasttime at a list position, which maps to the message as built by OnTowerInfoRe.
        // Returns 0 for missing data or a position outside the list.
        if (mTowerinfo == null) { return 0; }
        
        if (!mTowerinfo.ContainsKey(mode)) { return 0; }
        
        List<UEGSS2CTowerRe.TowerLayerInfo> layerInfos = mTowerinfo[mode];
        if (layerInfos == null) { return 0; }

        if (layer < 0 || layer >= layerInfos.Count) { return 0; }

        return layerInfos[layer].fasttime;
    }

    public bool CheckPassTowerLayer(int layer, DUNGEON_TOWER_MODE mode = DUNGEON_TOWER_MODE.Challenge)
    {
        // A layer counts as passed when its stored time is positive. Unlike the neighbouring
        // methods, the default mode here is Challenge.
        return GetHostPlayerTowerLayerPassTime(layer, mode) > 0;
    }

    public int GetHundredTowerMaxLayer(DUNGEON_TOWER_MODE mode = DUNGEON_TOWER_MODE.Normal)
    {
        // Counts configured layers by walking the config from the top down to the first layer with
        // a positive inst_tid whose dungeon config exists, then returning its index + 1; a valid
        // top layer at index 97 gives 98. Modes other than Normal and Challenge, or a missing
        // config, give 0.
        TOWER_CONFIG tmpConfig = null;
        if ((int)mode == (int)DUNGEON_TOWER_MODE.Normal)
        {
            tmpConfig = UEDataUtil.GetTowerConfig();
        }
        else if (mode == UEDungeon.DUNGEON_TOWER_MODE.Challenge)
        {
            tmpConfig = UEDataUtil.GetTowerChallengeConfig();
        }

        int maxHundredTowerlayer = 0;
        if (tmpConfig != null && tmpConfig.layerInfos != null)
        {
            DYNAMIC_INSTANCE_CONFIG curInstConfig = null;
            for (int i = tmpConfig.layerInfos.Length - 1; i >= 0; i--)
            {
                if(tmpConfig.layerInfos[i] != null && tmpConfig.layerInfos[i].inst_tid > 0)
                {
                    curInstConfig = UEDataUtil.GetDungeonConfig((uint)tmpConfig.layerInfos[i].inst_tid);
                    if (curInstConfig != null)
                    {
                        maxHundredTowerlayer = i + 1;
                        break;
                    }
                }
            }
            return maxHundredTowerlayer;
        }
        return maxHundredTowerlayer;
    }

    public int GetHundredTowerExpAdd()
    {
        // Computes n = best Normal position + 1 and t = its time, then exp = n * 16 * (1 + 0.3 *
        // (300 - t) / 300). Position 9 with t 150 gives 10 * 16 * 1.15, about 184, before
        // FloatToInt; t above 300 makes the factor less than 1. Returns -1 when no layer has a
        // time.
        int consumTime = 0;
        int dropExp = -1;
        int topPassLayer = GetHostPlayerTowerMostLayer(DUNGEON_TOWER_MODE.Normal);
        int robot_num = topPassLayer + 1;
        if (topPassLayer >= 0)
        {
            consumTime = GetHostPlayerTowerLayerPassTime(topPassLayer, DUNGEON_TOWER_MODE.Normal);
            if (consumTime > 0 && robot_num > 0)
            {
                float boti_time = (float)consumTime;
                float layer_num = (float)robot_num;
                dropExp = UEMathUtil.FloatToInt(layer_num * 16 * (1 + 0.3f * (300 - boti_time) / 300), 0);
            }
        }

        return dropExp;
    }


    /// <summary>
    /// Pending tower-result state, set across RecordTowerInfo, SaveTowerHostRecord, OnDropItemInfo
    /// and SetShowTowerResult and read by ShowTowerResult. ResetTowerRecordInfo clears all of it,
    /// and -1 or Invalid means unset.
    /// </summary>
    bool isShowTowerResult = false;
    int serverTopTime = -1;
    int hostPassTime = -1;
    int hostRecordTime = -1;
    int selectTowerlayer = -1;
    DUNGEON_TOWER_MODE selectedTowerMode = DUNGEON_TOWER_MODE.Invalid;
    UEGSS2CInstanceGrade towerResultInfo = null;
    List<UEIvtrItem> dropItems = new List<UEIvtrItem>();
    

    public void ResetTowerRecordInfo()
    {
        isShowTowerResult = false;
        serverTopTime = -1;
        hostPassTime = -1;
        hostRecordTime = -1;
        selectTowerlayer = -1;
        selectedTowerMode = DUNGEON_TOWER_MODE.Invalid;
        towerResultInfo = null;
        dropItems.Clear();
    }

    public void OnDropItemInfo(UEGSS2CInstanceItemDrop cmd)
    {
        // Each drop message adds one item to the pending list shown with the tower result; only
        // ResetTowerRecordInfo empties the list.
        if (cmd != null)
        {
            UEIvtrItem item = UEIvtrItem.CreateItem((uint)cmd.itemInfo.tid, (uint)cmd.itemInfo.expire_date, (int)cmd.itemInfo.count);
            item.SetItemInfo(cmd.itemInfo.content);
            item.BindState = (uint)cmd.itemInfo.state;
            dropItems.Add(item);
        }
    }

    public void SetShowTowerResult()
    {
        // Marks the result as pending and asks the server for the selected layer's record. Without
        // a valid layer and mode it clears everything instead, so no result dialog follows.
        isShowTowerResult = true;
        if (selectTowerlayer >= 0 && (int)selectedTowerMode > (int)DUNGEON_TOWER_MODE.Invalid && (int)selectedTowerMode < (int)DUNGEON_TOWER_MODE.Count)
        {
            UEC2SCmd.GetTowerLayerInfo(selectTowerlayer, (byte)selectedTowerMode);
        }
        else
        {
            ResetTowerRecordInfo();
        }
    }

    public void SaveTowerHostRecord(int record, UEGSS2CInstanceGrade cmd)
    {
        // Stores the host's time for this run and the grade message that is later passed to the
        // victory dialog.
        hostRecordTime = record;
        towerResultInfo = cmd;
    }

    public void ShowTowerResult(UEGSS2CTowerLayerRe cmd)
    {
        // Only the reply for the recorded layer is accepted. The message numbers layers from 1, so
        // layer 5 matches selectTowerlayer 4; other replies leave the pending state untouched.
        if (isShowTowerResult && cmd != null && ((int)cmd.layer-1) == selectTowerlayer)
        {
            UEDungeon.DUNGEON_TOWER_RESULT result = GetTowerPassResult(cmd);

            if (result != DUNGEON_TOWER_RESULT.NotValid && towerResultInfo != null)
            {
                DlgHundredTowerTime towerTimeDlg = UIManager.Instance.OpenDialog<DlgHundredTowerTime>(false);
                if (towerTimeDlg != null)
                {
                    towerTimeDlg.ShowVictory(result, selectedTowerMode, dropItems, towerResultInfo);
                }
            }
            // State is cleared whether or not a dialog was shown, so one result is shown at most
            // once.
            ResetTowerRecordInfo();
        }
    }

    public DUNGEON_TOWER_RESULT GetTowerPassResult(UEGSS2CTowerLayerRe cmd)
    {
        // Keeps the server's best time for the layer. Times are compared as durations, where the
        // smaller one counts as the record.
        serverTopTime = cmd.short_time;
        // No verdict is given unless a result is pending, the host time is positive and the reply
        // is for the selected mode.
        if (isShowTowerResult && hostRecordTime > 0 && (int)cmd.mode == (int)selectedTowerMode)
        {
            // 服务器没有本层记录
            if (serverTopTime <= 0)
            {
                return DUNGEON_TOWER_RESULT.RefreshServerRecord;
            }
            // 客户端存储的本层时间小于服务器记录(大的IF)
            if (hostRecordTime < serverTopTime)
            {
                return DUNGEON_TOWER_RESULT.RefreshServerRecord; 
            }
            // 客户端和服务器取得的记录时间相等，属于服务器记录层（中间的IF）
            if (hostRecordTime == serverTopTime && cmd.short_roleid == UEGlobal.GetHostPlayerID())
            {
                // hostPassTime is the host's earlier stored time, 0 or less when there is none,
                // and the new run counts only if there was none or it is faster. Server best 120
                // held by the host, new run 120 and earlier 130 give RefreshServerRecord.
                if (hostPassTime <= 0 || (hostPassTime > 0 && hostRecordTime < hostPassTime))
                {
                    return DUNGEON_TOWER_RESULT.RefreshServerRecord; 
                }
            }
            // 客户端存储的本层时间和服务器取得的记录时间相等，但客户端不属于服务器记录层（中间的IF）
            if (hostRecordTime == serverTopTime && cmd.short_roleid != UEGlobal.GetHostPlayerID())
            { 
                // The same time as a server best held by someone else: new run 120, server 120 and
                // no earlier time give RefreshSelfRecord.
                if (hostPassTime <= 0 || (hostPassTime > 0 && hostRecordTime < hostPassTime))
                {
                    return DUNGEON_TOWER_RESULT.RefreshSelfRecord; 
                }
            }
            // 客户端的本次记录大于服务器取得的记录
            if (hostRecordTime > serverTopTime)
            { 
                // Slower than the server best: new 130, server 120 and earlier 140 give
                // RefreshSelfRecord, while earlier 125 falls through to Normal.
                if (hostPassTime <= 0 || (hostPassTime > 0 && hostRecordTime < hostPassTime))
                {
                    return DUNGEON_TOWER_RESULT.RefreshSelfRecord; 
                }
            }
            return DUNGEON_TOWER_RESULT.Normal;
        }
        return DUNGEON_TOWER_RESULT.NotValid;
    }

    public void RecordTowerInfo(int layer, DUNGEON_TOWER_MODE mode = DUNGEON_TOWER_MODE.Normal)
    {
        // Remembers the layer and mode the host is about to attempt, along with the earlier stored
        // time for it. A layer outside 0 to the configured count minus 1, or an invalid mode,
        // leaves the previous selection in place.
        int maxTowerLayer = GetHundredTowerMaxLayer(mode);
        if (layer >= 0 && layer < maxTowerLayer && (int)mode > (int)DUNGEON_TOWER_MODE.Invalid && (int)mode < (int)DUNGEON_TOWER_MODE.Count)
        {
            selectTowerlayer = layer;
            selectedTowerMode = mode;
            hostPassTime = GetHostPlayerTowerLayerPassTime(layer, mode);
        }
    }

}
