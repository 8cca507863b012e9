/*
 * Handles the server's replies about platform team matching, arena info and cross-server
 * switching. Each platform handler casts the incoming Protocol to its reply type, looks up the
 * UETeamPlatformBaseMan for the reply's platform_type and passes the reply on when one exists.
 * Some then refresh an open dialog and log, and every handler returns 0. RegisterPrtclPlatform
 * binds each protocol type to its handler on the given ProtocolHandler, all at level 2 except the
 * server-change reply at level 3. The handlers rely on the dispatcher passing the reply type
 * registered for them, since each as cast gives null otherwise.
 */
using BelraVex;
using GNET;

public class UEPrtclTeamPlatform
{
    private static PrtclHandler sm_PrtclHandlerRegister = null;         // 702 注册返回
    private static PrtclHandler sm_PrtclHandlerCancel = null;           // 706 取消注册返回
    private static PrtclHandler sm_PrtclHandlerInvite = null;           // 709 匹配OK
    private static PrtclHandler sm_PrtclHandlerTeamInvite = null;       // 711 队伍对玩家的状态变化
    private static PrtclHandler sm_PrtclHandlerInfo = null;             // 708 雇员信息回包
    private static PrtclHandler sm_PrtclHandlerRejectNotify = null;     // 712 玩家拒绝入队的通知
    private static PrtclHandler sm_PrtclHandlerLeaveNotify = null;
    private static PrtclHandler sm_PrtclHandlerChangeCSRe = null;       // 755 改变连线CS

    //注册协议
    private static int On_Protocol_PlatformRegister_Re(Protocol protocol)
    {
        PlatformRegister_Re re = protocol as PlatformRegister_Re;
        UETeamPlatformBaseMan manager = UETeamPlatformBaseMan.GetTeamPlatformManByType((UETeamPlatformBaseMan.PlatformType)re.platform_type);
        // A non-zero retcode goes to ReceiveError and zero goes to RegisterRe. With no manager for
        // the platform type neither is called, but the dialog refresh and the auto-match step
        // below still run.
        if(re.retcode != 0)
        {
            if (manager != null)
            {
                manager.ReceiveError(re);
            }
        }
        else
        {
            if (manager != null)
            {
                manager.RegisterRe(re);
            }
        }

        DlgActivityBattle battle = UEGlobal.GetUIMan().GetDialog<DlgActivityBattle>();
        if(battle != null)
        {
            battle.RefreshRegisterState();
        }

        // Every retcode except 115 advances dungeon auto-match: tid is passed to
        // ReduceAutoMathDungeon and then AutoMatchDungeon runs. So retcode 0 registers and
        // continues matching, while retcode 115 reaches the manager as an error and leaves
        // auto-match untouched.
        if (re.retcode != 115)
        {
            UEDungeon dungeon = UEGlobal.GetDungeon();
            if (dungeon != null)
            {
                dungeon.ReduceAutoMathDungeon((uint)re.tid);
                dungeon.AutoMatchDungeon();
            }
        }
        
        // This is logged at error level for every reply, success included.
        UELogMan.LogError("teamplatformMsg Register_Re,platform ==" + re.platform_type + "p.retcode ==" + re.retcode + " p.tid=" + re.tid, LoggerFile.LF_DEFAULT);

        return 0;
    }

    //取消匹配
    private static int On_Protocol_PlatformCancel_Re(Protocol protocol)
    {
        PlatformCancel_Re re = protocol as PlatformCancel_Re;
        UETeamPlatformBaseMan.PlatformType type = (UETeamPlatformBaseMan.PlatformType)re.platform_type;

        // Only three codes show a notice. A team disband always does; a timeout or player cancel
        // does so only when the host player exists and has no team. Other codes show nothing here.
        switch((NET_ERROR)re.retcode)
        {
            case NET_ERROR.ERR_PLATFORM_CANCEL_TEAM_DISBAND:
                UEGlobal.NotifyNetError(NET_ERROR.ERR_PLATFORM_CANCEL_TEAM_DISBAND, false);
                break;
            case NET_ERROR.ERR_PLATFORM_CANCEL_TIMEOUT:
            case NET_ERROR.ERR_PLATFORM_CANCEL_PLAYER:
                UEHostPlayer player = UEGlobal.GetHostPlayer();
                if (player != null && player.Team == null)
                {
                    UEGlobal.NotifyNetError((NET_ERROR)re.retcode, false);
                }
                break;
        }
        // The manager receives the cancel reply whatever its retcode.
        UETeamPlatformBaseMan manager = UETeamPlatformBaseMan.GetTeamPlatformManByType(type);
        if (manager != null)
        {
            manager.RegisterCancelRe(re);
        }
        DlgActivityBattle battle = UEGlobal.GetUIMan().GetDialog<DlgActivityBattle>();
        if (battle != null)
        {
            battle.RefreshRegisterState();
        }
        UELogMan.LogError("teamplatformMsg Cancel_Re,platform ==" + re.platform_type + "p.retcode ==" + re.retcode + " re.tid=" + re.tid, LoggerFile.LF_DEFAULT);
        return 0;
    }

    //匹配OK
    private static int On_Protocol_PlatformTeamInvite(Protocol protocol)
    {
        // A match success is only forwarded to the manager and logged.
        PlatformTeamInvite status = protocol as PlatformTeamInvite;
        //在这里处理数据
        UETeamPlatformBaseMan manager = UETeamPlatformBaseMan.GetTeamPlatformManByType((UETeamPlatformBaseMan.PlatformType)status.platform_type);
        if (manager != null)
        {
            manager.MatchOKRe(status);
        }
        UELogMan.LogError("PlatformTeamInvite ,platform ==" + status.platform_type + "p.tid ==" + status.tid, LoggerFile.LF_DEFAULT);
        return 0;
    }

    //队员状态变化
    private static int On_Protocol_PlatformTeamStatus(Protocol protocol)
    {
        // Unlike the other platform handlers, a status change is forwarded without any logging.
        PlatformTeamInviteStatusNotify status = protocol as PlatformTeamInviteStatusNotify;
        UETeamPlatformBaseMan manager = UETeamPlatformBaseMan.GetTeamPlatformManByType((UETeamPlatformBaseMan.PlatformType)status.platform_type);
        if(manager != null)
        {
            manager.MemberStatusRe(status);
        }
        return 0;
    }

    //获取报名信息返回
    private static int On_Protocol_PlatformRegisterInfo_Re(Protocol protocol)
    {
        PlatformRegisterInfo_Re re = protocol as PlatformRegisterInfo_Re;
        return 0;
    }
    //玩家拒绝通知
    private static int On_Protocol_PlatformInvite_RejectNotify(Protocol protocol)
    {
        PlatformTeamInviteRejectNotify re = protocol as PlatformTeamInviteRejectNotify;

        UETeamPlatformBaseMan manager = UETeamPlatformBaseMan.GetTeamPlatformManByType((UETeamPlatformBaseMan.PlatformType)re.platform_type);
        if(manager != null)
        {
            manager.MemberRejectRe(re);
        }
        UELogMan.LogError("teamplatformMsg RejectNotify,platform ==" + re.platform_type, LoggerFile.LF_DEFAULT);
        
        return 0;
    }
    // 改变服务器连线返回
    private static int On_Protocol_ChangeCS_RE(Protocol protocol)
    {
        UELogMan.LogMsg("NET - protocol change cs 1", LoggerFile.LF_DEFAULT);
        SyraTix game = UEGlobal.GetGame();
        // Nothing at all happens when no game object exists.
        if (game != null)
        {
            UELogMan.LogMsg("NET - protocol change cs 2", LoggerFile.LF_DEFAULT);
            ChangeCS_Re re = protocol as ChangeCS_Re;
            // The flag sets both online types. Together with platform_type, dst_cluster_id and
            // random, it is kept in reconnectInfo.
            game.OnlineType = (SyraTix.ONLINE_TYPE)re.flag;
            UELogMan.LogMsg("NET - protocol change cs 2," + "setOnlieType=" + game.OnlineType + " time=" + game.GetServGMTTime(), LoggerFile.LF_DEFAULT);
            game.PlayerOnlineType = (SyraTix.ONLINE_TYPE)re.flag;
            game.reconnectInfo.flag = re.flag;
            game.reconnectInfo.platform_type = re.platform_type;
            game.reconnectInfo.dst_cluster_id = re.dst_cluster_id;
            game.reconnectInfo.random = re.random;
            // If no server matches the cluster id, the online types and reconnectInfo are still
            // updated, but no logout or reconnect happens.
            UEServerInfo info = UEGlobal.GetServerListMan().GetServerInfoByClusterID(re.dst_cluster_id, true);
            if (info != null)
            {
                // The order here matters. The loading dialog opens, the game logs out with
                // RECONNECT, changeServerInfo is stored, and only then is the game session closed
                // and reopened, so all reconnect data is in place before Open runs.
                UEGlobal.GetUIMan().OpenDialog<DlgLoading>(false);
                UEMainFrame.Get().LogoutGame(UEMainFrame.LOGOUT_TYPE.RECONNECT);
                game.reconnectInfo.changeServerInfo = info;
                UEMainFrame.Get().Game.GameSession.Close();
                UEMainFrame.Get().Game.GameSession.Open();
            }


            // The sanctuary reset runs whenever a game exists, whether or not a server was found.
            UEHostPlayer player = UEGlobal.GetHostPlayer();
            if (player != null)
            {
                player.ResetSanctuary();
            }
        }

        return 0;
    }
    //获取竞技场信息返回
    public static int On_Protocol_GETARENAINFO_RE(Protocol protocol)
    {
        GetArenaInfo_Re re = protocol as GetArenaInfo_Re;
        UEArenaMan arenaMan = UEGlobal.GetArenaMan();
        if (arenaMan != null)
        {
            // Fail counts are derived as total minus wins: arena_day_total 5 and arena_day_win 3
            // give TodayFailNum 2, and the weekly pair works the same way.
            arenaMan.MyRank = (int)re.arena_rank;
            arenaMan.SetArenaStatus((int)re.arena_status);
            arenaMan.TodayWinNum = (int)re.arena_day_win;
            // If wins exceed total, the difference wraps and the int cast gives a negative count.
            arenaMan.TodayFailNum = (int)(re.arena_day_total - re.arena_day_win);
            arenaMan.WeekWinNum = (int)re.arena_week_win;
            arenaMan.WeekFailNum = (int)(re.arena_week_total - re.arena_week_win);
            arenaMan.ResetTimes = re.arena_reset_times;
            // The 3v3 dialog is refreshed only when it is open, and only after all arena fields
            // are set.
            DlgArena3V3 dlg = UEGlobal.GetUIMan().GetDialog<DlgArena3V3>();
            if (dlg != null)
            {
                dlg.UpdateArenaInfo();
            }
        }
        return 0;
    }

    public static void RegisterPrtclPlatform(ProtocolHandler handler)
    {
        // A null handler registers nothing.
        if (handler == null)
        {
            return;
        }

        handler.RegisterHandler((int)ProtocolType.PT_PLATFORM_REGISTER_RE, new HandlerStub(new PrtclHandler(On_Protocol_PlatformRegister_Re), (int)HANDLER_LEVEL.HANDLER_LEVEL_2));

        handler.RegisterHandler((int)ProtocolType.PT_PLATFORM_CANCEL_RE, new HandlerStub(new PrtclHandler(On_Protocol_PlatformCancel_Re), (int)HANDLER_LEVEL.HANDLER_LEVEL_2));

        handler.RegisterHandler((int)ProtocolType.PT_PLATFORM_TEAM_INVITE, new HandlerStub(new PrtclHandler(On_Protocol_PlatformTeamInvite), (int)HANDLER_LEVEL.HANDLER_LEVEL_2));

        handler.RegisterHandler((int)ProtocolType.PT_PLATFORM_TEAM_STATUS_NOTIFY, new HandlerStub(new PrtclHandler(On_Protocol_PlatformTeamStatus), (int)HANDLER_LEVEL.HANDLER_LEVEL_2));

        handler.RegisterHandler((int)ProtocolType.PT_PLATFORM_REGISTER_INFO_RE, new HandlerStub(new PrtclHandler(On_Protocol_PlatformRegisterInfo_Re), (int)HANDLER_LEVEL.HANDLER_LEVEL_2));

        handler.RegisterHandler((int)ProtocolType.PT_PLATFORM_TEAM_INVITE_REJECT_NOTIFY, new HandlerStub(new PrtclHandler(On_Protocol_PlatformInvite_RejectNotify), (int)HANDLER_LEVEL.HANDLER_LEVEL_2));


        handler.RegisterHandler((int)ProtocolType.PT_ARENA_ENTER_CHALLENING_RE, new HandlerStub(new PrtclHandler(On_Protocol_GETARENAINFO_RE), (int)HANDLER_LEVEL.HANDLER_LEVEL_2));                    //获取竞技场信息返回

        // 发送转服协议的时候，如果没有响应，那么对该协议的处理会导致堆栈爆炸（认为没有协议处理也需要打印log，确实填满了log），所以将该二个级别由2级提高到3级来警告QA……汗
        handler.RegisterHandler((int)ProtocolType.PT_CHANGECS_RE, new HandlerStub(new PrtclHandler(On_Protocol_ChangeCS_RE), (int)HANDLER_LEVEL.HANDLER_LEVEL_3));
    }
}
