/*
 * Receives four server replies about league and camp battle activities and passes each one to a
 * manager fetched from UEGlobal. RegisterLeagueActivity binds the protocol ids 979, 981, 985 and
 * 987 to static delegates that wrap the private handlers. Each handler casts the incoming protocol
 * to its own reply type. If the target manager is null, the reply is dropped without any message.
 * Every handler returns NETERR_OK, so the dispatcher sees the same code whether the reply was
 * handled or skipped.
 */
using UnityEngine;
using BelraVex;
using GNET;

public class UEPrtclLeagueActivity
{
    #region method

    /// <summary>
    /// The delegates are built once in static fields, so each registration hands HandlerStub the
    /// same delegate instance.
    /// </summary>
    private static PrtclHandler OnPrtclSetLeagueActivity = new PrtclHandler(On_Protocol_SetLeagueActivity_Re);
    private static PrtclHandler OnPrtclGetLeagueActivity = new PrtclHandler(On_Protocol_GetLeagueActivity_Re);
    private static PrtclHandler OnPrtclGetLeagueActivityCfg = new PrtclHandler(On_Protocol_GetLeagueActivityCfg_Re);
    private static PrtclHandler OnPrtclGetLeagueWarMapList = new PrtclHandler(On_Protocol_GetLeagueWarMapList_Re);

    /// <summary>
    /// Only failures have an effect here: a non-success retcode goes to NotifyNetError with false
    /// as its second argument. A success reply, or a protocol of another type (the cast gives
    /// null), does nothing.
    /// </summary>
    private static int On_Protocol_SetLeagueActivity_Re(GNET.Protocol protocol)
    {
        var prtclSetLeagueActivity = protocol as GNET.SetLeagueActivity_Re;
        if (prtclSetLeagueActivity != null)
        {
            var iret = (NET_ERROR)prtclSetLeagueActivity.retcode;
            if (iret != NET_ERROR.ERR_SUCCESS)
            {
                UEGlobal.NotifyNetError(iret, false);
                return (int)NET_ERROR.NETERR_OK;
            }
        }

        return (int)NET_ERROR.NETERR_OK;
    }

    /// <summary>
    /// Converts the wire fields into typed values. activity_type is cast to the manager's enum.
    /// open_state &gt; 0 becomes a bool, so 0 means closed and 1 or 5 mean open. The line and map
    /// ids are narrowed to int, and the three coordinates are packed into one Vector3.
    /// </summary>
    private static int On_Protocol_GetLeagueActivity_Re(GNET.Protocol protocol)
    {
        var prtclGetLeagueActivity = protocol as GNET.GetLeagueActivity_Re;
        if (UEGlobal.GetLeagueActivityMan() != null)
        {
            UEGlobal.GetLeagueActivityMan().OnGetLeagueActivityRe(
                (UELeagueActivityMan.LeagueActivityType)prtclGetLeagueActivity.activity_type,
                prtclGetLeagueActivity.open_state > 0,
                (int)prtclGetLeagueActivity.line_id,
                (int)prtclGetLeagueActivity.map_id,
                new Vector3(prtclGetLeagueActivity.pos_x, prtclGetLeagueActivity.pos_y, prtclGetLeagueActivity.pos_z)
            );
        }

        return (int)NET_ERROR.NETERR_OK;
    }

    /// <summary>
    /// act_type picks the receiver: 1 goes to the league activity manager and 2 to the camp battle
    /// manager. Any other value is dropped. The chosen manager gets the whole reply object.
    /// </summary>
    private static int On_Protocol_GetLeagueActivityCfg_Re(GNET.Protocol protocol)
    {
        var prtclGetLeagueActivityCfgRe = protocol as GNET.GetLeagueActivityCfg_Re;

        // 活动ID
        if (prtclGetLeagueActivityCfgRe.act_type == 1)
        {
            if (UEGlobal.GetLeagueActivityMan() != null)
            {
                UEGlobal.GetLeagueActivityMan().OnGetLeagueActivityConfigRe(prtclGetLeagueActivityCfgRe);
            }
        }
        else if (prtclGetLeagueActivityCfgRe.act_type == 2)
        {
            if (UEGlobal.GetCampBattleMan() != null)
            {
                UEGlobal.GetCampBattleMan().OnGetLeagueActivityConfigRe(prtclGetLeagueActivityCfgRe);
            }
        }

        return (int)NET_ERROR.NETERR_OK;
    }

    private static int On_Protocol_GetLeagueWarMapList_Re(GNET.Protocol protocol)
    {
        var prtclGetLeagueWarMapListRe = protocol as GNET.GetLeagueWarMapList_Re;

        if (UEGlobal.GetLeagueActivityMan() != null)
        {
            UEGlobal.GetLeagueActivityMan().OnGetLeagueWarMapList_Re(prtclGetLeagueWarMapListRe);
        }

        return (int)NET_ERROR.NETERR_OK;
    }

    /// <summary>
    /// A null handler returns at once and registers nothing.
    /// </summary>
    public static void RegisterLeagueActivity(GNET.ProtocolHandler handler)
    {
        if (handler == null) return;

        // 设置军团战
        handler.RegisterHandler(979, new HandlerStub(OnPrtclSetLeagueActivity, 2));
        // 军团战/阵营战状态
        handler.RegisterHandler(981, new HandlerStub(OnPrtclGetLeagueActivity, 2));
        // 军团战/阵营战配置
        handler.RegisterHandler(985, new HandlerStub(OnPrtclGetLeagueActivityCfg, 2));
        // 军团战地图排行版 
        handler.RegisterHandler(987, new HandlerStub(OnPrtclGetLeagueWarMapList, 2));
    }

    #endregion
}
