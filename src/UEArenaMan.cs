/*
 * Client-side manager for the 3v3 arena queue, built on the team-platform base class. It checks
 * whether the host player may sign up and keeps a single registration record once the server
 * confirms. On match, member-status, reject, cancel, clear and error events it runs the base
 * handling and then opens, refreshes or closes the arena dialogs. Because the arena has one
 * instance, the register-list overrides ignore the instance id and treat any stored entry as the
 * arena. It also holds the player's weekly and daily results, rank and reward-rate status, and
 * uses the arena config to tell whether the arena is open now and when it next opens.
 */
using GNET;

public class UEArenaMan : UETeamPlatformBaseMan
{
    //标示用户状态

    public const int MAX_WIN_NUM = 5;
    public const int MAX_FAIL_NUM = 3;//dlg_arena3V3.xml
    public const int ARENA3V3_INSTANCEID = 4301;//动态副本
    public const int MaxMemberNum = 3;

    public int WeekFailNum = 0;//本周已输场数
    public int WeekWinNum = 0;//本周已赢场数
    public int TodayFailNum = 0;//今日已输场数
    public int TodayWinNum = 0; //今日已赢场数
    public int MyRank = 0;//名次

    /// <summary>
    /// Reward-rate state, changed only through SetArenaStatus; it starts at the no-event value.
    /// </summary>
    public TICKET_STATUS ArenaTicketStatus = TICKET_STATUS.TICKET_STATUS_NULL;

    public int ResetTimes;//剩余重置次数

    public UEArenaMan()
        : base(UETeamPlatformBaseMan.PlatformType.ARENA_INSTANCE)
    {
    }

    // DlgArena3V3 signs up and cancels with no id: the arena has the one 3v3 instance.
    public void DoRegister()
    {
        DoRegister((uint)ARENA3V3_INSTANCEID);
    }

    public void DoRegisterCancel()
    {
        DoRegisterCancel((uint)ARENA3V3_INSTANCEID);
    }

    /// <summary>
    /// The leader and size checks run only when the host is in a team, so a solo player skips them.
    /// The instance and chaos-maze checks, then the dungeon's own CheckRegister, apply to everyone.
    /// Each rejection with a notify here returns right after showing it. A non-success from
    /// CheckRegister returns false with no notify in this method. When there is no dungeon object,
    /// that last check is skipped and the result is true.
    /// </summary>
    public override bool CheckCanRegister(uint instanceid)
    {
        UEHostPlayer Player = UEGlobal.GetHostPlayer();
        if (Player != null && null != Player.Team)
        {
            if (Player.Team.GetLeaderId() != Player.CID)
            {
                UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_ONLY_LEADER_REGISTER"), DlgTipMan.MessageType.ERROR, false);
                return false;
            }

            // The limit is inclusive: a 3-member team passes, a 4-member team is rejected.
            if (Player.Team.memberList.Count > MaxMemberNum)
            {
                // The message text gets MaxMemberNum inserted as its format argument.
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("ARENA_TOOMUCH_MEMBER"), MaxMemberNum), DlgTipMan.MessageType.ERROR, false);
                return false;
            }
        }

        if (UEPlayerUtil.IsHostInInstance())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_REGIST_ERRO_INDUNGEON"), DlgTipMan.MessageType.ERROR, false);
            return false;
        }
        if (UEPlayerUtil.IsHostInChaosMazeMap())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_ARENA_REGIST_ERRO_INDUNGEON"), DlgTipMan.MessageType.ERROR, false);
            return false;
        }

        UEDungeon dungeon = UEGlobal.GetDungeon();
        if (dungeon != null)
        {
            NET_ERROR rel = (NET_ERROR)dungeon.CheckRegister(instanceid, true, true);
            if (rel != NET_ERROR.ERROR_SUCCESS)
                return false;
        }
        
        return true;
    }

    public override void RegisterRe(GNET.PlatformRegister_Re p)
    {
        // The list is emptied first, so it never holds more than one record. The instance id is
        // always the arena constant, whatever the reply carries, and only the pool id is taken
        // from the reply. The base RegisterRe is not called.
        RegisterInfoList.Clear();
        RegisterInfo info = new RegisterInfo();
        info.instanceId = (uint)ARENA3V3_INSTANCEID;
        info.BeginTime = UETimeUtil.GetTime();
        info.type = ClientPlatformType.ARENA_INSTANCE;
        info.state = TeamPlatform_STATE.Registered;
        info.PoolId = p.pool_id;
        RegisterInfoList.Add(info);
        
        DlgArena3V3 dialog = UEGlobal.GetUIMan().GetDialog<DlgArena3V3>();
        if (dialog != null)
        {
            dialog.RefreshRegisterState();
        }
    }


    public override void RegisterCancelRe(GNET.PlatformCancel_Re re)
    {
        // A cancel reply with tid 0 is given the stored arena id so the base handler can match it
        // to the record; with an empty list the tid stays 0.
        if (re.tid == 0 && RegisterInfoList.Count > 0)
            re.tid = (int)RegisterInfoList[0].instanceId;

        base.RegisterCancelRe(re);

        DlgArena3V3 dialog = UEGlobal.GetUIMan().GetDialog<DlgArena3V3>();
        if (dialog != null)
        {
            dialog.RefreshRegisterState();
        }
        // After the cancel, any open match-confirmation dialog is closed as well as the register
        // state being refreshed.
        DlgArena3V3Match dialogMatch = UEGlobal.GetUIMan().GetDialog<DlgArena3V3Match>();
        if (dialogMatch != null)
        {
            dialogMatch.Close();
        }

    }


    // =============================API
    //第二步，匹配成功，交互确认对话框
    public override void MatchOKRe(GNET.PlatformTeamInvite teamInvite)
    {
        base.MatchOKRe(teamInvite);

        // The base handling of the invite runs before the confirmation dialog is opened.
        DlgArena3V3Match com = UEGlobal.GetUIMan().OpenDialog<DlgArena3V3Match>(false);
    }

    public override void MemberStatusRe(PlatformTeamInviteStatusNotify notify)
    {
        base.MemberStatusRe(notify);
        DlgArena3V3Match com = UEGlobal.GetUIMan().GetDialog<DlgArena3V3Match>();
        if (com != null)
        {
            // The ready display is redrawn only after the base handler has applied the member's
            // new status.
            com.UpdataReadyInfo();
        }
    }

    public override void MemberRejectRe(PlatformTeamInviteRejectNotify notify)
    {
        base.MemberRejectRe(notify);
        UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_MEMBER_CANCEL"), DlgTipMan.MessageType.ERROR, false);
    }

    /// <summary>
    /// After the base cancel, the match dialog is closed, the arena dialog's register state is
    /// refreshed and any team-waiting dialog is updated.
    /// </summary>
    protected override void DungeonCancel(uint tid, bool isRegist)
    {
        base.DungeonCancel(tid, isRegist);

        DlgArena3V3Match com = UEGlobal.GetUIMan().GetDialog<DlgArena3V3Match>();
        if (com != null)
        {
            com.Close();
        }
        DlgArena3V3 dialog = UEGlobal.GetUIMan().GetDialog<DlgArena3V3>();
        if (dialog != null)
        {
            dialog.RefreshRegisterState();
        }
        DlgTeamWaiting dlg = UEGlobal.GetUIMan().GetDialog<DlgTeamWaiting>();
        if (dlg != null) dlg.UpdateTeamInfo();
    }

    public override void ClearAllInfo()
    {
        base.ClearAllInfo();

        // After the base reset, all three arena dialogs are closed.
        UEGlobal.GetUIMan().CloseDialog<DlgArena3V3Match>();
        UEGlobal.GetUIMan().CloseDialog<DlgArena3V3>();
        UEGlobal.GetUIMan().CloseDialog<DlgArenaMain>();
    }

    public override void ReceiveError(GNET.PlatformRegister_Re p)
    {
        base.ReceiveError(p);

        // Arena-specific codes get their own message; the ticket-shortage and member-failed
        // messages put the name of p.err_role into the text. The not-in-line case prefixes the
        // name instead. The battle-not-started case and every other code fall through to the
        // shared NotifyNetError.
        switch (p.retcode)
        {
            case (int)NET_ERROR.ERROR_ARENA_MAX_FAILED:
                UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_MAX_FAILED"), DlgTipMan.MessageType.ERROR, false);
                break;
            case (int)NET_ERROR.ERROR_ARENA_TICKET_NO_ENOUGH:
                string name = UEGlobal.GetPlayerName(p.err_role, false);
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("ARENA_MEMBER_LESS_TICKET"), name), DlgTipMan.MessageType.ERROR, false);
                break;
            case (int)NET_ERROR.ERROR_ARENA_MEMBER_FAILED:
                string failName = UEGlobal.GetPlayerName(p.err_role, false);
                UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("ARENA_MEMBER_FAILED"), failName), DlgTipMan.MessageType.ERROR, false);
                break;          
            case (int)NET_ERROR.ERROR_NOT_IN_LINE:
                string offname = UEGlobal.GetPlayerName(p.err_role, false);
                UEGlobal.ShowNotify (offname + UEGlobal.GetString ("ROLE_NOT_IN_LINE"), DlgTipMan.MessageType.ERROR, false);
                break;
            case (int)NET_ERROR.ERROR_BATTLE_NOT_START:     //活动还没开启-->使用统一的提示
				UEGlobal.NotifyNetError ((NET_ERROR)p.retcode, false);
                break;	
			default:
                UEGlobal.NotifyNetError((NET_ERROR)p.retcode, false);
                break;
        }
    }

    /// <summary>
    /// tid is ignored: removing any registration empties the whole list.
    /// </summary>
    protected override void RemoveRegisterInstace(uint tid)
    {
        //竞技场无所谓多次报名，只要有报名的，就是进竞技场，那么返回一个
        RegisterInfoList.Clear();
    }

    /// <summary>
    /// tid is ignored. The result is null when nothing is registered, so callers must check it.
    /// </summary>
    protected override RegisterInfo GetRegisterInfo(uint tid)
    {
        if (RegisterInfoList.Count > 0)
        {
            //直接返回集合里第一个（竞技场目前只有一个）
            return RegisterInfoList[0];
        }
        return null;
    }

    public override bool RegisterContain(uint tid)
    {
        //竞技场无所谓在哪个副本里所有集合里有任何一个，就是在竞技场里了
        if (RegisterInfoList.Count > 0)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Returns UnRegister for an empty list, otherwise the state of the single arena record.
    /// </summary>
    public TeamPlatform_STATE GetArenaState()
    {
        if (RegisterInfoList.Count == 0)
        {
            return TeamPlatform_STATE.UnRegister;
        }
        return RegisterInfoList[0].state;
    }


    //设置竞技场倍率状态
    public void SetArenaStatus(int state)
    {
        ArenaTicketStatus = (TICKET_STATUS)state;
    }


    /// <summary>
    /// Maps an award id to a sprite name. For example, -2 gives "Gold" and -1 gives
    /// "Item_Diamond_Blue". A positive id builds a one-count item only to read its icon name. The
    /// value 0 and any other negative id give an empty string.
    /// </summary>
    public string GetAwardIconSpName(int id)
    {
        if (id == -2) return "Gold";

        if (id == -1) return "Item_Diamond_Blue";

        if (id > 0)
        {
            UEIvtrItem itm = UEIvtrItem.CreateItem((uint)id, 0, 1, null);
            return itm.GetIconName();
        }
        return string.Empty;
    }

    /// <summary>
    /// The arena is open when any configured window has its start already reached by TimeIsOver and
    /// its end not yet reached, judged against server local time. A missing config or game object
    /// returns false with no message. Only a closed result with showNotify set shows the time-out
    /// tip.
    /// </summary>
    public bool ArenaTimeOpen(bool showNotify = true)
    {
        ARENA_CONFIG Config = UEDataUtil.GetArenaConfig();
        if (Config == null)
        {
            return false;
        }
        if (UEGlobal.GetGame() == null)
        {
            return false;
        }

        System.DateTime now = UEGlobal.GetGame().GetServLocalTime();

        for (int i = 0; i < Config.openTimes.Length; i++)
        {
            WEEKDAY_TIME start = Config.openTimes[i].start;
            WEEKDAY_TIME end = Config.openTimes[i].end;
            if (start.TimeIsOver(now) && !end.TimeIsOver(now))
            {
                //时间开启中
                return true;
            }
        }

        //提示时间不正确
        if (showNotify)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("ARENA_TIME_OUT"), DlgTipMan.MessageType.ERROR, false);
        }
        return false;
    }

    //判断本周时间是否结束
    public bool isAreanEnd(System.DateTime date)
    {
        ARENA_CONFIG Config = UEDataUtil.GetArenaConfig();
        if (Config == null)
        {
            return false;
        }
        if (UEGlobal.GetGame() == null)
        {
            return false;
        }
        for (int i = 0; i < Config.openTimes.Length; i++)
        {
            WEEKDAY_TIME end = Config.openTimes[i].end;
            if (!end.TimeIsOver(date)) 
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Finds the earliest upcoming start across all valid windows. With no config or no valid
    /// start, the result stays the default DateTime.
    /// </summary>
    public System.DateTime GetNextOpenTime () 
    {
        System.DateTime nextTime = new System.DateTime ();
        bool isFirstStart = false;

        ARENA_CONFIG cfg = UEDataUtil.GetArenaConfig();
        if (cfg != null) {
            System.DateTime timeNow = UEGlobal.GetGame ().GetServLocalTime ();
            //logic, all time in time_config_arena must be in valid form;
            for (int i = 0; i < cfg.openTimes.Length; i++) {            
                WEEKDAY_TIME start = cfg.openTimes[i].start;
                if (start.IsValid()) {
                    // Starts from today's date at the window's start clock time.
                    System.DateTime timeStart = new System.DateTime (timeNow.Year, timeNow.Month, timeNow.Day, (int)start.hour, (int)start.minute, (int)start.second);
                    if (start.weekday != -1) { //周循环
                        // DayOfWeek gives Sunday as 0; it is remapped to 7 so the week runs 1..7.
                        // For example, now = 5 and start weekday = 2 gives delta -3, plus 7, so
                        // the start is 4 days ahead.
                        int weekdayNow = (int)timeNow.DayOfWeek;
                        if (weekdayNow == 0) {
                            weekdayNow = 7;
                        }
                        int deltaDay = start.weekday - weekdayNow;
                        if (deltaDay < 0) {
                            deltaDay += 7;
                        }
                        timeStart = timeStart.AddDays (deltaDay);
                    }
                    //添加活动时间已过，应设置为下一周此时
                    if (timeStart < timeNow) {
                        // A start already passed moves a full week ahead, or one day ahead for a
                        // daily start.
                        timeStart = timeStart.AddDays (start.weekday == -1 ? 1 : 7);
                    }
                    // The flag makes the first valid start be taken unconditionally; later ones
                    // replace it only if earlier. For example, starts 3 days and 1 day away leave
                    // the 1-day one.
                    if (!isFirstStart || (nextTime > timeStart)) {
                        nextTime = timeStart;
                        isFirstStart = true;
                    }

                }
            }
        }
        return nextTime;
    }

    //=============================== 枚举类型

    /// <summary>
    /// 竞技场奖励倍率状态
    /// </summary>
    public enum TICKET_STATUS
    {
        TICKET_STATUS_NULL = 0,			//无活动
        TICKET_STATUS_MONEY = 1,		//钱活动状态
        TICKET_STATUS_CASH = 2,		    //元宝活动状态
    }
    /// <summary>
    /// 竞技场奖励消耗类型
    /// </summary>
    public enum TICKET_TYPE
    {
        MONEY = 1,	// 钱场
        CASH = 2,	//元宝场
        MONEY_ITEM = 3,	//带道具钱场
        CASH_ITEM = 4	//带道具元宝场
    }


}
