using System;
using System.Collections.Generic;

/// <summary>
/// Camp battle: the host's camp, whether the battle is open (GetLeagueActivityCfg_Re of act_type
/// 2 gives the seconds left), the PVE award states and the camp map check.
/// </summary>
public class UECampBattleMan
{
    public enum CAMP_ENUM
    {
        NONE_CAMP = 0,
        CAMP_A = 1,
        CAMP_B = 2,
    }

    public enum CAMP_PVE_AWARD_STATE
    {
        CANNOT_GET = 0,
        CAN_GET = 1,
        GETTEN = 2,
    }

    private static CAMP_ENUM msHostCamp = CAMP_ENUM.NONE_CAMP;

    // real time (seconds) at which the open period ends; 0 when closed
    private float mOpenEndTime;

    /// <summary>Award state by award level - 1.</summary>
    public Dictionary<int, CAMP_PVE_AWARD_STATE> Pve_Award_State = new Dictionary<int, CAMP_PVE_AWARD_STATE>();

    public static void SetHostCamp(UEHostPlayer host, CAMP_ENUM camp)
    {
        msHostCamp = camp;
    }

    public static CAMP_ENUM GetHostPlayerCamp()
    {
        return msHostCamp;
    }

    public static string GetCampName(CAMP_ENUM camp)
    {
        return UEGlobal.GetString("CAMP_NAME_" + camp.ToString());
    }

    public void OnGetLeagueActivityConfigRe(GNET.GetLeagueActivityCfg_Re re)
    {
        mOpenEndTime = re.remain_time > 0 ? UnityEngine.Time.realtimeSinceStartup + re.remain_time : 0f;
    }

    public bool IsInOpenTime()
    {
        return mOpenEndTime > 0f && UnityEngine.Time.realtimeSinceStartup < mOpenEndTime;
    }

    /// <summary>
    /// When the battle opens next (server local time): now while open, else the next open period of
    /// the camp scene's instance config; now plus a day when none is known.
    /// </summary>
    public DateTime GetNextOpenTime()
    {
        SyraTix game = UEGlobal.GetGame();
        DateTime now = game != null ? game.GetServLocalTime() : DateTime.Now;
        if (IsInOpenTime())
        {
            return now;
        }
        UEClientSpecialConf conf = UEGlobal.GetClientSpecialConf();
        DYNAMIC_INSTANCE_CONFIG instance = conf != null && conf.CampSceneId != 0 ? UEDataUtil.GetDungeonConfig((uint)conf.CampSceneId) : null;
        int wait = 0;
        if (instance != null && instance.openTimes != null && !UETimeUtil.InOpenTime(now, instance.openTimes, ref wait) && wait > 0)
        {
            return now.AddSeconds(wait);
        }
        return now.AddDays(1);
    }

    /// <summary>The host is in the camp battle scene (CampSceneId of the client settings).</summary>
    public bool IsInCampBattleMap()
    {
        UEClientSpecialConf conf = UEGlobal.GetClientSpecialConf();
        UEWorld world = UEGlobal.GetCurWorld();
        return conf != null && world != null && conf.CampSceneId != 0 && world.InstanceID == conf.CampSceneId;
    }

    /// <summary>
    /// The map icon of a camp's tower, standing or destroyed.
    /// </summary>
    public string GetTowerIcon(CAMP_ENUM camp, bool alive)
    {
        return UEGlobal.GetString("CAMP_TOWER_ICON_" + camp.ToString() + (alive ? string.Empty : "_DEAD"));
    }

    /// <summary>
    /// The map icon of a strong point held by camp (NONE_CAMP: held by none).
    /// </summary>
    public string GetStrongPointIcon(CAMP_ENUM camp)
    {
        return UEGlobal.GetString("CAMP_POINT_ICON_" + camp.ToString());
    }

    public void Tick(uint delTime)
    {
        if (mOpenEndTime > 0f && UnityEngine.Time.realtimeSinceStartup >= mOpenEndTime)
        {
            mOpenEndTime = 0f;
        }
    }
}
