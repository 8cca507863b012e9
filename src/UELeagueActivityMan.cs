using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// League activities: the open state and place of each activity type (GetLeagueActivity_Re), the
/// seconds left of the league activity period (GetLeagueActivityCfg_Re, act_type 1), the league
/// war maps and the task experience gained.
/// </summary>
public class UELeagueActivityMan
{
    /// <summary>activity_type of the league activity protocols.</summary>
    public enum LeagueActivityType
    {
        NONE = 0,
        LEAGUE_ACTIVITY = 1,
        LEAGUE_WAR = 2,
    }

    /// <summary>Where and whether an activity type runs.</summary>
    public class ActivityState
    {
        public bool open;
        public int line;
        public int mapId;
        public Vector3 pos;
    }

    private Dictionary<LeagueActivityType, ActivityState> mStates = new Dictionary<LeagueActivityType, ActivityState>();
    private List<int> mWarMaps = new List<int>();
    // real time (seconds) at which the activity period ends; 0 when none is running
    private float mEndTime;

    public long TaskExp { get; private set; }

    public bool Init()
    {
        return true;
    }

    public void Tick(uint delTime)
    {
    }

    public void OnGetLeagueActivityRe(LeagueActivityType type, bool open, int line, int mapId, Vector3 pos)
    {
        mStates[type] = new ActivityState { open = open, line = line, mapId = mapId, pos = pos };
        DlgLeagueActivity dlg = UEGlobal.GetUIMan().GetDialog<DlgLeagueActivity>();
        if (dlg != null)
        {
            dlg.RefreshActivity();
        }
    }

    public ActivityState GetActivityState(LeagueActivityType type)
    {
        ActivityState state;
        return mStates.TryGetValue(type, out state) ? state : null;
    }

    public void OnGetLeagueActivityConfigRe(GNET.GetLeagueActivityCfg_Re re)
    {
        mEndTime = re.remain_time > 0 ? Time.realtimeSinceStartup + re.remain_time : 0f;
    }

    public void OnGetLeagueWarMapList_Re(GNET.GetLeagueWarMapList_Re re)
    {
        mWarMaps.Clear();
        if (re.maps_tid != null)
        {
            for (int i = 0; i < re.maps_tid.Count; i++)
            {
                mWarMaps.Add(re.maps_tid[i]);
            }
        }
    }

    public List<int> GetWarMaps()
    {
        return mWarMaps;
    }

    public void OnReceiveTaskExp(int exp, int param)
    {
        TaskExp += exp;
    }

    /// <summary>The league war period is over (its end time known and passed).</summary>
    public bool IsLeagueWarTimeEnd()
    {
        return mEndTime > 0f && Time.realtimeSinceStartup >= mEndTime;
    }

    /// <summary>The day's league war is fought on the special (purgatory) war map.</summary>
    public bool IsPurgatoryDay()
    {
        UEClientSpecialConf conf = UEGlobal.GetClientSpecialConf();
        return conf != null && mWarMaps.Contains(conf.SpecialLeagueWarMapid);
    }
}
