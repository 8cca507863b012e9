/*
 * Tracks the host's client-side cooldowns in four stores: 100 numbered slots, a small table of
 * locally configured slots, a dictionary keyed by skill cooldown ID, and a map of long cooldowns
 * sent by the server. Tick subtracts the game's real tick time from every running countdown and
 * clamps it at zero. Once about a second of tick time has built up, Tick also calls
 * TickLongCoolDown, which drops long cooldowns whose day, week or month has rolled over.
 * SetCoolTime and GetCoolTime send an index below 100 to the slot table, and an index of 1024 or
 * more to the skill dictionary after subtracting 1024. MsgLongCoolDownData creates the long
 * cooldown map, so it has to run before SetLongCoolDown.
 */
using System.Collections.Generic;

public class UEHostCoolTime
{
    // Normal ct array
    CoolTime[] mArrNormalCT = new CoolTime[100];
    // Local ct array
    CoolTime[] mArrNormalCTLocal = new CoolTime[1];
    // Skill cool time, maps skill.StaticData.CooldownID to CoolTime
    Dictionary<int, CoolTime> mDictSkillCT;
    //绝域战场set cd使用地图；
    public Dictionary<int, LongCoolDown> LongCoolDownMap { get; set; }
    /// <summary>
    /// Adds up tick time so that the long cooldown check runs once per 1000 units instead of on
    /// every Tick.
    /// </summary>
    UECounter mLongCounter = null;
    public UEHostCoolTime()
    {
        mDictSkillCT = new Dictionary<int, CoolTime>();
        mLongCounter = new UECounter();
        mLongCounter.period = 1000; //1秒
        // Local slots are filled before Clear runs. Clear resets only the 100 normal slots and the
        // skill dictionary, so the local slots keep their configured maxima.
        InitLocalCoolTime();
        Clear();
    }
    /// <summary>
    /// Creates each local slot with CurTime 0. MaxTime comes from the matching entry of
    /// Local_CoolTime_Period, or is 0 past the end of that array. If the config is null, no slot is
    /// created and Tick retries on its next call.
    /// </summary>
    private void InitLocalCoolTime()
    {
        var localCfg = global::UEGlobal.GetClientSpecialConf();
        if (localCfg != null)
        {
            var cnt = (localCfg.Local_CoolTime_Period == null ? 0 : localCfg.Local_CoolTime_Period.Length);
            for (var i = 0; i < mArrNormalCTLocal.Length; i++)
            {
                mArrNormalCTLocal[i] = new CoolTime();
                if (i < cnt)
                {
                    mArrNormalCTLocal[i].CurTime = 0;
                    mArrNormalCTLocal[i].MaxTime = localCfg.Local_CoolTime_Period[i];
                }
                else
                {
                    mArrNormalCTLocal[i].CurTime = 0;
                    mArrNormalCTLocal[i].MaxTime = 0;
                }
            }
        }
    }

    /// <summary>
    /// Replaces all 100 slots with new zeroed objects. A CoolTime returned earlier by GetCoolTime
    /// is therefore no longer counted down by Tick.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < 100; i++)
        {
            mArrNormalCT[i] = new CoolTime();
            mArrNormalCT[i].CurTime = 0;
            mArrNormalCT[i].MaxTime = 0;
        }
        mDictSkillCT.Clear();
    }

    // Tick cool time
    public bool Tick(uint deltime)
    {
        // The decrement comes from RealTickTime, not from deltime. For example, a slot with
        // CurTime 150 and a tick of 200 goes to -50 and is clamped to 0.
        int t = (int)global::UEGlobal.GetGame().RealTickTime;   //全局因为调试或其他原因拉长了间隔导致cd时间不对的问题，用秒Tick来修正这个问题；
        for (int i = 0; i < 100; i++)
        {
            if (mArrNormalCT[i].CurTime > 0)
            {
                mArrNormalCT[i].CurTime -= t;
                if (mArrNormalCT[i].CurTime < 0)
                    mArrNormalCT[i].CurTime = 0;
            }
        }
        // Retries local setup in case the client config was not available when the constructor
        // ran.
        if (mArrNormalCTLocal[0] == null)
            InitLocalCoolTime();
        for (int i = 0; i < 1; i++)
        {
            if (mArrNormalCTLocal[i] != null && mArrNormalCTLocal[i].CurTime > 0)
            {
                mArrNormalCTLocal[i].CurTime -= t;
                if (mArrNormalCTLocal[i].CurTime < 0)
                    mArrNormalCTLocal[i].CurTime = 0;
            }
        }
        // Each entry is changed through its reference, so the dictionary itself is not modified
        // while the enumerator walks it.
        var it = mDictSkillCT.GetEnumerator();
        while (it.MoveNext())
        {
            var pSkillCT = it.Current.Value;
            if (pSkillCT != null && pSkillCT.CurTime > 0)
            {
                pSkillCT.CurTime -= t;
                if (pSkillCT.CurTime <= 0)
                    pSkillCT.CurTime = 0;
            }
        }
        // When IncCounter returns true, the counter is reset and the long cooldowns are checked,
        // which throttles the date comparisons.
        if (mLongCounter.IncCounter((uint)t))
        {
            mLongCounter.Reset(false);

            TickLongCoolDown();
        }
        return true;
    }

    /// <summary>
    /// Compares each stored timestamp with the server GMT time, using the day, week or month check
    /// chosen by Cd_type, and removes entries whose period has passed. CD_TYPE_FOREVER and unlisted
    /// types are never removed here. Keys are collected into removeList and removed after the loop,
    /// because removing inside the loop would break the enumerator.
    /// </summary>
    public void TickLongCoolDown()
    {
        if (LongCoolDownMap != null && global::UEGlobal.GetGame() != null)
        {
            int now = global::UEGlobal.GetGame().GetServGMTTime();
            var it = LongCoolDownMap.GetEnumerator();
            removeList.Clear();
            while (it.MoveNext())
            {
                var coolDown = it.Current.Value;
                switch ((LongCoolDownCdType)coolDown.Cd_type)
                {
                    case LongCoolDownCdType.CD_TYPE_DAY:
                        if (!global::UETimeUtil.InSameDay(coolDown.timestamp, now, true))
                        {
                            removeList.Add(it.Current.Key);
                        }
                        break;
                    case LongCoolDownCdType.CD_TYPE_WEEK:
                        if (!global::UETimeUtil.InSameWeek(coolDown.timestamp, now, true))
                        {
                            removeList.Add(it.Current.Key);
                        }
                        break;
                    case LongCoolDownCdType.CD_TYPE_MONTH:
                        if (!global::UETimeUtil.InSameMonth(coolDown.timestamp, now, true))
                        {
                            removeList.Add(it.Current.Key);
                        }
                        break;
                }
            }
            for (int i = 0; i < removeList.Count; i++)
            {
                LongCoolDownMap.Remove(removeList[i]);
            }
        }
    }
    /// <summary>
    /// Scratch list reused by TickLongCoolDown, which clears it at the start of each pass.
    /// </summary>
    List<int> removeList = new List<int>();
    // Local CoolTime
    public CoolTime GetLocalCoolTime(int local_ct_id)
    {
        if ((null != mArrNormalCTLocal)
            && (local_ct_id >= 0 && local_ct_id < mArrNormalCTLocal.Length)
            && (null != mArrNormalCTLocal[local_ct_id]))
        {
            return mArrNormalCTLocal[local_ct_id];
        }
        return null;
    }
    /// <summary>
    /// Restarts the countdown from the slot's full MaxTime, and Tick then counts it down. Ids out
    /// of range, or slots not yet created, are ignored.
    /// </summary>
    public void ResetLocalCoolTime(int local_ct_id)
    {
        if ((null != mArrNormalCTLocal)
            && (local_ct_id >= 0 && local_ct_id < mArrNormalCTLocal.Length)
            && (null != mArrNormalCTLocal[local_ct_id]))
        {
            mArrNormalCTLocal[local_ct_id].CurTime = mArrNormalCTLocal[local_ct_id].MaxTime;
        }
    }

    // Set a cool time
    // ctIdx in : 1 ~ 99,cooldown for normal item and skill
    // ctIdx in : >= 1024, skill cooldown, ctIdx - 1024 as CooldownID
    public void SetCoolTime(int ctIdx, int curtime, int maxtime)
    {
        if (ctIdx <= 0)
            return;
        if (ctIdx < 100)
        {
            mArrNormalCT[ctIdx].CurTime = curtime;
            mArrNormalCT[ctIdx].MaxTime = maxtime;
        }
        if (ctIdx >= 1024)
        {
            if (!mDictSkillCT.ContainsKey(ctIdx - 1024))
                mDictSkillCT.Add(ctIdx - 1024, new CoolTime());
            mDictSkillCT[ctIdx - 1024].CurTime = curtime;
            mDictSkillCT[ctIdx - 1024].MaxTime = maxtime;
        }
    }

    /// <summary>
    /// Uses the same ranges as SetCoolTime. It returns null for 0 or below, for 100 to 1023, and
    /// for an unknown skill cooldown ID. The object itself is returned, so callers see the live
    /// countdown.
    /// </summary>
    public CoolTime GetCoolTime(int ctIdx)
    {
        if (ctIdx <= 0)
            return null;
        if (ctIdx < 100)
            return mArrNormalCT[ctIdx];
        if (ctIdx >= 1024)
        {
            CoolTime ret = null;
            mDictSkillCT.TryGetValue(ctIdx - 1024, out ret);
            return ret;
        }
        return null;
    }

    // Get cool time of a skill
    public CoolTime GetSkillCT(int idSkill)
    {
        SkillExpTypes.SKILL_ESSENCE pEssSkill = UESkill.GetEssence(idSkill);
        if (null == pEssSkill)
            return null;
        return GetCoolTime(pEssSkill.cooldown_id + 1024);
    }

    /// <summary>
    /// Returns the fraction of the cooldown still left. For example, CurTime 300 and MaxTime 1200
    /// give 0.25. It returns 0 when the skill is unknown, not cooling down, or has MaxTime 0. A
    /// CurTime above MaxTime gives a value over 1.
    /// </summary>
    public float GetSkillCTPercent(int idSkill)
    {
        CoolTime pCT = GetSkillCT(idSkill);
        if (null == pCT)
            return 0;
        float ret = 0;
        if (pCT.CurTime > 0) //正在CD
        {
            float percent = 0;
            if (pCT.MaxTime == 0) //避免除0操作；
            {
                percent = 0;

            }
            else if (pCT.CurTime == pCT.MaxTime)
            {
                percent = 1;
            }
            else
            {
                percent = pCT.CurTime * 1.0f / pCT.MaxTime;               
            }
            if (percent > ret)
            {
                ret = percent;
            }
        }
        return ret;
    }

    /// <summary>Host cool-down ids by the names the servant dialogs use (UENetDef.COOL_TIME).</summary>
    public static class CoolTimeType
    {
        public const int CT_SERVANT = UENetDef.COOL_TIME.CT_SUMMON_SERVANT;
    }

    public class CoolTime
    {
        /// <summary>
        /// CurTime is the time still remaining, counting down to 0 in tick units. MaxTime is the
        /// full length, used by ResetLocalCoolTime and GetSkillCTPercent.
        /// </summary>
        public int CurTime;
        public int MaxTime;
    }

    /// <summary>
    /// 长CD
    /// </summary>
    public class LongCoolDown
    {
        public int Id;
        /// <summary>
        /// Holds a LongCoolDownCdType value, which picks the period TickLongCoolDown checks.
        /// </summary>
        public ushort Cd_type;
        public ushort Exchange_Count;
        /// <summary>
        /// Compared against GetServGMTTime to decide whether the period has rolled over.
        /// </summary>
        public int timestamp; //last request timestamp
    }

    public enum LongCoolDownCdType
    {
        CD_TYPE_DAY,
        CD_TYPE_WEEK,
        CD_TYPE_MONTH,
        CD_TYPE_FOREVER,
    }

    /// <summary>
    /// Replaces the whole map with the server's list. If an id appears more than once, the last one
    /// is kept.
    /// </summary>
    public void MsgLongCoolDownData(UEGSS2CLongCoolDown cmd)
    {
        LongCoolDownMap = new Dictionary<int, LongCoolDown>();
        for (int i = 0; i < cmd.cools.Count; i++)
        {
            var coolDown = new LongCoolDown();
            coolDown.Id = cmd.cools[i].id;
            coolDown.Cd_type = cmd.cools[i].cd_type;
            coolDown.Exchange_Count = cmd.cools[i].limit_count;
            coolDown.timestamp = cmd.cools[i].timestamp;
            LongCoolDownMap[coolDown.Id] = coolDown;
        }
    }

    /// <summary>
    /// Updates the entry for cmd.id, or inserts it if absent. The map is read without a null check,
    /// so MsgLongCoolDownData must have run first.
    /// </summary>
    public void SetLongCoolDown(UEGSS2CSetLongCoolDown cmd)
    {
        LongCoolDown coolDown;
        LongCoolDownMap.TryGetValue(cmd.id, out coolDown);
        if (coolDown == null)
        {
            coolDown = new LongCoolDown();
            coolDown.Id = cmd.id;
            LongCoolDownMap[cmd.id] = coolDown;
        }
        coolDown.Cd_type = cmd.cd_type;
        coolDown.Exchange_Count = cmd.limit_count;
        coolDown.timestamp = cmd.timestamp;
    }
}
