/*
 * Handles server-to-client game-server commands for dungeon instances and several battle modes:
 * arena 3v3, 5v5 battles, chaos war, camp battle, blood arena, tower, transform instance and maze.
 * RegistGSCmdDungeon binds each static handler to a numeric command id on a UEGSCmdHandler, and
 * the dispatcher then calls that handler with the generic UEGSCmd. Each handler downcasts the
 * command with `as`, copies its fields into managers reached through UEGlobal, and then opens,
 * refreshes or closes dialogs. Managers carry the shared state, such as UEDungeon's CountDownTime
 * and UsedTime, which several start handlers reset, and the dungeon counters, which result
 * handlers update. Every handler returns 0, except the grade handler, which returns 2 when a
 * camera animation is playing.
 */
using System;
using System.Collections.Generic;
using GNET;
using UnityEngine;
using BelraVex;

/// <summary>
/// A static-only container with no fields, so every piece of state these handlers touch lives in
/// the managers and dialogs that UEGlobal and UIManager return.
/// </summary>
public class UEGSCmdDungeon
{	
    /// <summary>
    /// Routes an instance-creation reply on its result code. Code 0 closes the arena main dialog.
    /// Codes 377 and 378 show a daily or weekly limit message for the host or for a named member.
    /// Code 379 hands the template id and the player to the team dungeon manager. Any other code is
    /// shown as a network error.
    /// </summary>
    public static int On_GSCmd_INSTANCE_CREATE_RESULT(UEGSCmd gsCmd)
    {
        UEGSS2CInstanceCreateResult createResult = gsCmd as UEGSS2CInstanceCreateResult;
        // `as` yields null when the command is some other type, and then the handler only returns
        // 0.
        if (createResult != null)
        {
            if (createResult.result == 0)
            {
                // Only an instance already returned by GetDialog is closed; nothing is opened on
                // this path.
                DlgArenaMain dlg_arena_3v3 = UEGlobal.GetUIMan().GetDialog<DlgArenaMain>();
                if (dlg_arena_3v3 != null)
                {
                    dlg_arena_3v3.Close();
                }
            }
            else if (createResult.result == 377)
            {
                //runtimes is max
                long host_id = UEGlobal.GetHostPlayerID();
                // The message text depends on whether `who` is the host, so the party member who
                // hit the limit can be named.
                String s = String.Empty;
                if (createResult.who == host_id)
                {
                    // Format is called with no arguments here, so this string must hold no
                    // placeholder such as {0}, or Format throws a FormatException.
                    s = String.Format(UEGlobal.GetString("DUNGEON_SELF_DAY_TIMES_LIMIT"));
                }
                else
                {
                    // The member variant fills {0} with the player name that GetPlayerName looks
                    // up from `who`.
                    s = String.Format(UEGlobal.GetString("DUNGEON_MEMBER_DAY_TIMES_LIMIT"), UEGlobal.GetPlayerName(createResult.who));
                }
                // Both the self and member variants are shown with the ERROR message type.
                UEGlobal.ShowNotify(s, DlgTipMan.MessageType.ERROR);
            }
            else if (createResult.result == 378)
            {
                //dungeon_max_times
                long host_id = UEGlobal.GetHostPlayerID();
                // This branch mirrors the daily-limit branch above, using the weekly strings with
                // the same host-versus-member choice.
                String s = String.Empty;
                if (createResult.who == host_id)
                {
                    s = String.Format(UEGlobal.GetString("DUNGEON_SELF_WEEK_TIMES_LIMIT"));
                }
                else
                {
                    s = String.Format(UEGlobal.GetString("DUNGEON_MEMBER_WEEK_TIMES_LIMIT"), UEGlobal.GetPlayerName(createResult.who));
                }
                UEGlobal.ShowNotify(s, DlgTipMan.MessageType.ERROR);
            }
            else if (createResult.result == 379)
            {
                //level not enough
                UETeamDungeonMan team_dungeon_man = UEGlobal.GetTeamDungeonMan();
                // The template id and the player are forwarded, so the team dungeon manager
                // decides what to show about the unmet premise.
                if (team_dungeon_man != null)
                {
                    team_dungeon_man.PremiseNotEnough(createResult.tid, createResult.who);
                }
            }
            else
            {
                // The raw result is cast straight to NET_ERROR, so any code not matched above
                // reaches the generic network-error notifier unchanged.
                UEGlobal.NotifyNetError((GNET.NET_ERROR)createResult.result);
            }
        }
        return 0;
    }

    public static int On_GSCmd_INSTANCE_CREATE_ASK(UEGSCmd gsCmd)
    {
        UEGSS2CInstanceCreateAsk createAsk = gsCmd as UEGSS2CInstanceCreateAsk;
		
        return 0;
    }

    public static int On_GSCmd_INSTANCE_CREATE_NOTIFY(UEGSCmd gsCmd)
    {
        UEGSS2CInstanceCreateNotify createNotify = gsCmd as UEGSS2CInstanceCreateNotify;		
        return 0;
    }

    public static int On_GSCmd_INSTANCE_ENTER_RESULT(UEGSCmd gsCmd)
    {
        UEGSS2CInstanceEnterResult enterResult = gsCmd as UEGSS2CInstanceEnterResult;
		
        return 0;
    }

    /// <summary>
    /// Ends the current dungeon once the server reports that no leave time is left. A play-end
    /// event is sent first, but only for three exit reasons.
    /// </summary>
    public static int On_GSCmd_INSTANCE_LEAVE_TIME_NOTIFY(UEGSCmd gsCmd)
    {
        UEGSS2CInstanceLeaveTimeNotify leaveNotify = gsCmd as UEGSS2CInstanceLeaveTimeNotify;
        // A countdown above 0 does nothing; for example, a countdown of 10 returns at once, and
        // only 0 (or below, if the field is signed) ends the dungeon.
        if (leaveNotify.countdown_time <= 0 && UEGlobal.GetDungeon() != null)
        {
            // The reason is cast to EXITDUNGEON_REASON three times; TIMEOK, WIDEUP_SUCCESS and
            // BOSSDEAD send the event, and every other reason skips it.
            if ((UEDungeon.EXITDUNGEON_REASON)leaveNotify.reason == UEDungeon.EXITDUNGEON_REASON.TIMEOK ||
                (UEDungeon.EXITDUNGEON_REASON)leaveNotify.reason == UEDungeon.EXITDUNGEON_REASON.WIDEUP_SUCCESS ||
                (UEDungeon.EXITDUNGEON_REASON)leaveNotify.reason == UEDungeon.EXITDUNGEON_REASON.BOSSDEAD)
            {
                // Host level and the current template id are turned into strings, because the
                // event parameters are text fields apart from Mod.
                UEGrowthyMan.SendGrowthyPlayEndEvent(new UEPlayEndParam(){ULV = UEGlobal.GetHostPlayerLevel().ToString(), PlayedStage = UEGlobal.GetDungeon().CurTemplID.ToString(),LTG = GROWTHY_PLAYEND_TAG.PLAYEND.ToString(),Mod = GROWTHY_PLAYEND_GMOD.EVENT});
            }
            
            // EndDungeon runs after the event is built, so the event has already read CurTemplID
            // from the dungeon.
            UEGlobal.GetDungeon().EndDungeon();
        }
		
        return 0;
    }

    public static int On_GSCmd_INSTANCE_AWARD(UEGSCmd gsCmd)
    {
        UEGSS2CInstanceAward award = gsCmd as UEGSS2CInstanceAward;
		
        return 0;
    }

    public static int On_GSCmd_INSTANCE_ENTER_FIRSTTIME(UEGSCmd gsCmd)
    {
        UEGSS2CInstanceEnterFirstTime enterFirstTime = gsCmd as UEGSS2CInstanceEnterFirstTime;
		
        return 0;
    }

    public static int On_GSCmd_PLAYER_INSTANCE_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerInstanceInfo instanceInfo = gsCmd as UEGSS2CPlayerInstanceInfo;
		
        return 0;
    }

    /// <summary>
    /// Shows the end-of-instance grade. It stops the robot, defers while a camera animation
    /// controls the view, and loads the instance config. It checks whether the instance appears in
    /// the UI dungeon lists and reports the result. It then runs the failure branch when the grade
    /// is 0 or the pass branch otherwise.
    /// </summary>
    public static int On_GSCmd_INSTANCE_GRADE(UEGSCmd gsCmd)
    {
        // The robot is stopped before the camera check, so it stops even when the handler returns
        // 2 below.
        UERobot robot = UEGlobal.GetRobot();
        if (robot != null)
        {
            robot.SetRun(false, UERobot.RobotSourceType.SOURCE_MANNUAL);
        }

        UECamCtrlMan cam_ctrl_man = UEGlobal.GetGameRun().CamCtrlMan;
        // While the camera controller is playing an animation, the handler returns 2 before
        // reading the grade, so no result UI is shown on this call.
        if (cam_ctrl_man != null && cam_ctrl_man.GetCurCtrlAsAnim() != null)
        {
            return 2;
        }

        UEGSS2CInstanceGrade gradeCmd = gsCmd as UEGSS2CInstanceGrade;
		
        DATA_TYPE dt;
        DYNAMIC_INSTANCE_CONFIG dic = null;
        if (UEGlobal.GetDataMan() != null)
        {
            // The config is looked up by inst_id in the config id space; the `as` cast yields null
            // when the entry is some other data class.
            dic = UEGlobal.GetDataMan().GetData(gradeCmd.inst_id, ID_SPACE.ID_SPACE_CONFIG, out dt)
                  as DYNAMIC_INSTANCE_CONFIG;
        }

        // Without a config, nothing is shown and no event is sent, because everything after this
        // point reads dic.
        if (dic == null)
        {
            return 0;
        }

        // Set when dic.id_instance equals the sp_id or the mp_id of any non-null entry in any of
        // the nested lists. For example, an id_instance of 42 matches an entry whose mp_id is 42.
        // The loop does not stop at a match, and only the flag is kept.
        bool isInsanceList = false;
        List<List<UIDataDungeon>> templist = UIDataUtil.GetLstDungeons();
        for (int t = 0; t < templist.Count; t++)
        {
            for (int j = 0; j < templist[t].Count; j++)
            {
                UIDataDungeon dungeonTemp = templist[t][j];
                if (dungeonTemp != null)
                {
                    if (dic.id_instance == dungeonTemp.sp_id || dic.id_instance == dungeonTemp.mp_id)
                    {
                        isInsanceList = true;
                    }
                }
            }
        }

        // Fetched once and shared by both branches; each branch checks it for null before playing
        // its tweens.
        DlgInstanceTime dialog_instance_time = UEGlobal.GetUIMan().GetDialog<DlgInstanceTime>();
        // Sent before the grade is tested, so the event goes out on pass and on fail alike.
        UEGrowthyMan.SendSingleDungeonEvent(gradeCmd, dic);

        // A grade of 0 takes the failure path; any other value takes the pass path.
        if (gradeCmd.grade == 0)
        {
            //打副本没有及格的情况
            if (dialog_instance_time != null)
            {
                // Failure uses tween slots 2 and 1, so _passTween must hold at least three
                // entries. Slot 2 is stopped, then slot 1 is reset and replayed.
                dialog_instance_time._passTween[2].StopAll();
                dialog_instance_time._passTween[1].ResetTween(true);
                dialog_instance_time._passTween[1].Play(true);
            }
            
            // The fight power open type is set only for dungeons found in the UI lists above.
            if (isInsanceList && UEGlobal.GetFightPowerMan() != null)
            {
                UEGlobal.GetFightPowerMan().setOpenType(UEFightPowerMan.OpenType.DUNGEON);
            }

            // Tower and maze each get their own failure screen; other dungeon types show no extra
            // dialog on failure.
            if (dic.type == (uint)UEDungeon.DUNGEON_TYPE.TOWER)
            {
                DlgArenaResult arena_result_dlg = UEGlobal.GetUIMan().OpenDialog<DlgArenaResult>(false);
                if (arena_result_dlg != null)
                {
                    arena_result_dlg.Init(false, UEDungeon.DUNGEON_TYPE.TOWER);
                }
            }
            else if (dic.type == (uint)UEDungeon.DUNGEON_TYPE.APOCALYPSE_MAZE)
            {
                UEHostApocalypseMaze man = UEGlobal.GetApocalypseMazeMan();
                if (man != null)
                {
                    // inst_id is narrowed to int for the maze manager, with false marking a failed
                    // run.
                    man.ShowMazeResult(false, (int)gradeCmd.inst_id);
                }
            }
            // Logged on every failure, whatever the dungeon type.
            UELogMan.LogError("fail...");
        }
        else
        {
            //打副本出来及格分
            UEPreCacheMan.PreCacheInGame(GAME_PRECACHE_DEFINE.DUNGEON_END_UI_EFFECT_ID);

            // On a pass, slot 0 is reset and played before ShowResult runs on the same dialog.
            if (dialog_instance_time != null)
            {
                dialog_instance_time._passTween[0].ResetTween(true);
                dialog_instance_time._passTween[0].Play(true);
                dialog_instance_time.ShowResult();
            }

            if (dic != null)
            {
                // The victory and result dialogs open only for SINGLE or TEAM_DUNGEON configs
                // whose first two evaluation entries both have a non-zero eva_param. This needs
                // eva_entry to hold at least two entries.
                if ((dic.type == (uint)UEDungeon.DUNGEON_TYPE.SINGLE ||
                     dic.type == (uint)UEDungeon.DUNGEON_TYPE.TEAM_DUNGEON) &&
                    (dic.eva_entry[0].eva_param != 0 && dic.eva_entry[1].eva_param != 0))
                {
                    // Only a first three-star clear sends an SDK event, and only for the three
                    // template pairs listed; other templates send nothing.
                    if (gradeCmd.is_first_3star == 1)// first time finish
                    {
                        if (gradeCmd.inst_id == (uint)UEDungeon.DUNGEON_TEMPLATE.CHUCHENG_GUANYAN ||
                            gradeCmd.inst_id == (uint)UEDungeon.DUNGEON_TEMPLATE.WULI_GUANYAN)
                        {
                            SDKMan.GetInstance().SendTuneSDKEvent("clear_dungeon1");
                        }
                        else if (gradeCmd.inst_id == (uint)UEDungeon.DUNGEON_TEMPLATE.QINGLINGSHAN_YAODAO ||
                                 gradeCmd.inst_id == (uint)UEDungeon.DUNGEON_TEMPLATE.MOLING_YAODAO)
                        {
                            SDKMan.GetInstance().SendTuneSDKEvent("clear_dungeon2");
                        }
                        else if (gradeCmd.inst_id == (uint)UEDungeon.DUNGEON_TEMPLATE.JIA_SINGLE ||
                                 gradeCmd.inst_id == (uint)UEDungeon.DUNGEON_TEMPLATE.MO_SINGLE)
                        {
                            SDKMan.GetInstance().SendTuneSDKEvent("clear_dungeon3");
                        }
                    }

                    // The victory dialog opens before the result dialog, and only the result
                    // dialog is filled from gradeCmd.
                    UEGlobal.GetUIMan().OpenDialog<DlgDungeonVictory>(false);

                    DlgInstanceResult inst_res = UEGlobal.GetUIMan().OpenDialog<DlgInstanceResult>(false);
                    if (inst_res != null)
                    {
                        inst_res.SetInfo(gradeCmd);
                    }

                    // A pass below grade 3 still sets the fight power open type; for example,
                    // grade 2 in a listed dungeon sets DUNGEON, while grade 3 does not.
                    if (gradeCmd.grade < 3 && isInsanceList && UEGlobal.GetFightPowerMan() != null)
                    {
                        UEGlobal.GetFightPowerMan().setOpenType(UEFightPowerMan.OpenType.DUNGEON);
                    }
                }
            }

            // A tower pass saves the host record from used_time and then raises the show-result
            // flag on the same dungeon object.
            if (dic.type == (uint)UEDungeon.DUNGEON_TYPE.TOWER && gradeCmd.grade > 0)
            {
                UEDungeon host_duneon = UEGlobal.GetDungeon();
                if (host_duneon != null)
                {
                    host_duneon.SaveTowerHostRecord(gradeCmd.used_time, gradeCmd);
                    host_duneon.SetShowTowerResult();
                }
            }
            else if (dic.type == (uint)UEDungeon.DUNGEON_TYPE.APOCALYPSE_MAZE && gradeCmd.grade > 0)
            {
                // A maze pass shows the maze result with true and the instance id, mirroring the
                // failure call above.
                UEHostApocalypseMaze man = UEGlobal.GetApocalypseMazeMan();
                if (man != null)
                {
                    man.ShowMazeResult(true, (int)gradeCmd.inst_id);
                }
            }

            //更新副本次数
            if (UEGlobal.GetDungeon() != null)
            {
                // Counters are refreshed only on the pass path; a failed grade leaves them as they
                // were.
                UEGlobal.GetDungeon().SetCounterInfo(true, gradeCmd.inst_id);
            }
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_INSTANCE_GRADES_DATA(UEGSCmd gsCmd)
    {
        // Forwards the per-instance grade data to the dungeon manager's star map when a dungeon
        // manager exists.
        UEGSS2CPlayerInstanceGradesData gradesData = gsCmd as UEGSS2CPlayerInstanceGradesData;
        if (UEGlobal.GetDungeon() != null)
        {
            UEGlobal.GetDungeon().SetInstanceStarMap(gradesData);
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_INSTANCE_TIMES_DATA(UEGSCmd gsCmd)
    {
        // Times data goes to the dungeon manager's OnDataReceived; nothing else changes here.
        UEGSS2CPlayerInstanceTimesData timesData = gsCmd as UEGSS2CPlayerInstanceTimesData;

        if (UEGlobal.GetDungeon() != null)
        {
            UEGlobal.GetDungeon().OnDataReceived(timesData);
        }
		
        return 0;
    }

    /// <summary>
    /// Handles a sweep result. It updates the selected cell of the visible dungeon dialog, then
    /// sends a play-end event with summed experience and money.
    /// </summary>
    public static int On_GSCmd_INSTANCE_WIPEOUT_RE(UEGSCmd gsCmd)
    {
        UEGSS2CInstanceWipeoutRe wipeoutRe = gsCmd as UEGSS2CInstanceWipeoutRe;
        DlgDungeon dlg_dungeon = UEGlobal.GetUIMan().GetDialog<DlgDungeon>();
        // A dialog that exists but is inactive is not updated.
        if (dlg_dungeon != null && dlg_dungeon.gameObject.activeSelf)
        {
            DlgDungeonCell dungeon_cell = dlg_dungeon.GetCurrentSelectCell();
            if (dungeon_cell != null)
            {
                dungeon_cell.ResultOfWipeout(wipeoutRe);
            }
        }

        // Each reward part is cast to int before adding, so battle_exp 100 plus evaluate_exp 50
        // gives an EXPR of 150. Gold is summed the same way. The event is sent whether or not the
        // dialog was updated.
        UEGrowthyMan.SendGrowthyPlayEndEvent(new UEPlayEndParam(){PID = wipeoutRe.wipeout_tid.ToString(),
        EXPR = (int)wipeoutRe.result.battle_exp + (int)wipeoutRe.result.evaluate_exp,GOLD = (int)wipeoutRe.result.battle_money + (int)wipeoutRe.result.evaluate_money,ULV = UEGlobal.GetHostPlayerLevel().ToString(),LTG = GROWTHY_PLAYEND_TAG.PLAYEND.ToString(),
        Mod = GROWTHY_PLAYEND_GMOD.DUNGEUN,PlayedStage = UEDungeon.DUNGEON_TYPE.SINGLE.ToString(),WinDtl = GROWTHY_PLAYEND_PWIN_DTL.MOPUP1,Win = GROWTHY_PLAYEND_PWIN.WIN});

        return 0;
    }

    /// <summary>
    /// Handles a ladder challenge result. It flags a loss for the fight power manager, stops the
    /// robot and opens the arena result with the win flag. On a win that improves on the stored
    /// best rank, it opens the best-ranking dialog.
    /// </summary>
    public static int On_GSCmd_PVP_INSTANCE_AWARD(UEGSCmd gsCmd)
    {
        UEGSS2CPvpladderChallengeAward pvpAward = gsCmd as UEGSS2CPvpladderChallengeAward;
        // Only iswin equal to 0 counts as a loss; any non-zero value is treated as a win
        // throughout.
        if (pvpAward.iswin == 0 && UEGlobal.GetFightPowerMan() != null)
        {
            UEGlobal.GetFightPowerMan().setOpenType(UEFightPowerMan.OpenType.PKLOSEPVP);
        }

        UERobot robot = UEGlobal.GetRobot();
        if (robot != null)
        {
            robot.SetRun(false, UERobot.RobotSourceType.SOURCE_MANNUAL);
        }

        DlgArenaResult arena_result_dlg = UEGlobal.GetUIMan().OpenDialog<DlgArenaResult>(false);
        if (arena_result_dlg != null)
        {
            // The ladder result reuses the arena result dialog with the ARENA3V3 type.
            arena_result_dlg.Init((pvpAward.iswin != 0), UEDungeon.DUNGEON_TYPE.ARENA3V3);
        }

        if (pvpAward.iswin != 0)
        {
            // The dialog opens only when last_high_rank is strictly greater than defender_rank;
            // for example, 50 against 30 opens it, while equal ranks do not.
            if (pvpAward.last_high_rank > pvpAward.defender_rank)
            {
                DlgArenaBestRanking dungeon_arena_best_ranking =
                    UEGlobal.GetUIMan().OpenDialog<DlgArenaBestRanking>(false);
                if (dungeon_arena_best_ranking != null)
                {
                    dungeon_arena_best_ranking.Init(pvpAward.defender_rank, pvpAward.bind_cash);
                }
            }
        }

        // The event reports WIN or FAIL from the same iswin test and tags the mode as PVP.
        UEGrowthyMan.SendChaosBattleDungeonEvent((pvpAward.iswin != 0) ? GROWTHY_PLAYEND_PWIN.WIN : GROWTHY_PLAYEND_PWIN.FAIL, UEDungeon.DUNGEON_TYPE.PVP);
		
        return 0;
    }

    public static int On_GSCmd_INSTANCE_BATTLE_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CInstanceBattleInfo battleInfo = gsCmd as UEGSS2CInstanceBattleInfo;
        if (UEGlobal.GetDungeon() != null)
        {
            UEGlobal.GetDungeon().SetBattleResultDPSInfo(battleInfo);
        }

        return 0;
    }

    /// <summary>
    /// Copies arena status and counts into the arena manager, refreshes the 3v3 dialog if it is
    /// shown, and closes the ticket dialog. All of this is skipped when there is no arena manager.
    /// </summary>
    public static int On_GSCmd_Arena_Info(UEGSCmd gsCmd)
    {
        UEGSS2CArenaInfo arenaInfo = gsCmd as UEGSS2CArenaInfo;
        UEArenaMan arena_man = UEGlobal.GetArenaMan();
        if (arena_man != null)
        {
            arena_man.SetArenaStatus(arenaInfo.status);
            arena_man.TodayWinNum = arenaInfo.day_win_times;
            // Losses are derived as total minus wins; for example, 7 total with 4 wins stores 3
            // daily failures. The weekly count on the next lines uses the same arithmetic.
            arena_man.TodayFailNum = arenaInfo.day_total_times - arenaInfo.day_win_times;
            arena_man.WeekWinNum = arenaInfo.week_win_times;
            arena_man.WeekFailNum = arenaInfo.week_total_times - arenaInfo.week_win_times;
            arena_man.ResetTimes = arenaInfo.reset_times;

            DlgArena3V3 dlg_arena_3v3 = UEGlobal.GetUIMan().GetDialog<DlgArena3V3>();
            // IsShow gates the refresh, so a loaded but hidden dialog keeps its old numbers.
            if (dlg_arena_3v3 != null && dlg_arena_3v3.IsShow())
            {
                dlg_arena_3v3.UpdateArenaInfo();
            }

            // The ticket dialog is closed on every arena info update that reaches this point.
            UEGlobal.GetUIMan().CloseDialog<DlgArena3V3Ticket>();
        }

        return 0;
    }

    /// <summary>
    /// Starts a 3v3 match timer and shows the start dialog with the match info.
    /// </summary>
    public static int On_GSCmd_ARENA_BATTLE_START(UEGSCmd gsCmd)
    {
        UEGSS2CArenaStart arenaStart = gsCmd as UEGSS2CArenaStart;
        UEDungeon dungeon_mgr = UEGlobal.GetDungeon();
        if (dungeon_mgr != null)
        {
            // The timer uses the fixed ARENA3V3_MODE1 template config, not the dungeon's current
            // template.
            DYNAMIC_INSTANCE_CONFIG cfg =
                UEDataUtil.GetDungeonConfig((uint) UEDungeon.DUNGEON_TEMPLATE.ARENA3V3_MODE1_TEMPLATE);
            if (cfg != null)
            {
                // The countdown is the template duration plus the pre-start countdown; for
                // example, 300 seconds plus 10 stores 310, and UsedTime restarts at 0.
                dungeon_mgr.CountDownTime = (uint)(cfg.last_seconds + arenaStart.count_down);
                dungeon_mgr.UsedTime = 0;
            }
        }

        // An existing start dialog is reused; OpenDialog runs only when GetDialog returns null.
        DlgArena3V3Start dlg_arena_3v3 = UEGlobal.GetUIMan().GetDialog<DlgArena3V3Start>();
        if (dlg_arena_3v3 == null)
        {
            dlg_arena_3v3 = UEGlobal.GetUIMan().OpenDialog<DlgArena3V3Start>(false);
        }

        if (dlg_arena_3v3 != null)
        {
            dlg_arena_3v3.UpdataInfo(arenaStart.info, arenaStart.count_down);
        }

        return 0;
    }

    /// <summary>
    /// Handles a 3v3 result. A win_faction of 0 flags a 3v3 loss for fight power, then the result
    /// dialog is filled and the event is sent.
    /// </summary>
    public static int On_GSCmd_ARENA_BATTLE_RESULT(UEGSCmd gsCmd)
    {
        UEGSS2CArenaResult arenaResult = gsCmd as UEGSS2CArenaResult;

        if (arenaResult.win_faction == 0 && UEGlobal.GetFightPowerMan() != null)
        {
            UEGlobal.GetFightPowerMan().setOpenType(UEFightPowerMan.OpenType.PKLOSE3V3);
        }

        DlgArena3V3Result dlg_arena_3v3 = UEGlobal.GetUIMan().OpenDialog<DlgArena3V3Result>(false);
        if (dlg_arena_3v3 != null)
        {
            dlg_arena_3v3.Init(arenaResult);
        }
        UEGrowthyMan.Send3V3DungeonEvent(arenaResult);
		
        return 0;
    }

    /// <summary>
    /// Starts a 5v5 battle timer from the current template's config and shows the start countdown.
    /// </summary>
    public static int On_GSCmd_BATTLE_START(UEGSCmd gsCmd)
    {
        UEGSS2CBattleStart battleStart = gsCmd as UEGSS2CBattleStart;
        UEDungeon dungeon = UEGlobal.GetDungeon();

        DATA_TYPE dt;
        DYNAMIC_INSTANCE_CONFIG dyn_instance_config =
            UEGlobal.GetDataMan().GetData(dungeon.CurTemplID, ID_SPACE.ID_SPACE_CONFIG, out dt)
            as DYNAMIC_INSTANCE_CONFIG;
        
        if (dungeon != null && dyn_instance_config != null)
        {
            // Same arithmetic as the arena start: last_seconds plus count_down, with UsedTime
            // reset to 0.
            dungeon.CountDownTime = (uint)(dyn_instance_config.last_seconds + battleStart.count_down);
            dungeon.UsedTime = 0;
        }

        DlgBattleStart t = UEGlobal.GetUIMan().OpenDialog<DlgBattleStart>(false);
		
        if (t != null)
        {
            // The start dialog receives only the pre-start countdown, not the full battle time.
            t.SetCutDownTime(battleStart.count_down);
        }
		
        return 0;
    }

    /// <summary>
    /// A win_faction of -1 opens the rank dialog without touching counters. Any other value
    /// refreshes the current template's counters and opens the result dialog. The battle event is
    /// sent in both cases.
    /// </summary>
    public static int On_GSCmd_BATTLE_RESULT(UEGSCmd gsCmd)
    {
        UEGSS2CBattleResult battleResult = gsCmd as UEGSS2CBattleResult;

        if (battleResult.win_faction == -1 )
        {
            DlgBattleRank dialog = UEGlobal.GetUIMan().OpenDialog<DlgBattleRank>(false);
            if (dialog != null)
            {
                dialog.RefreshInfo(battleResult);
            }
        }
        else
        {
            UEDungeon dungeon_mgr = UEGlobal.GetDungeon();
            if (dungeon_mgr != null)
            {
                dungeon_mgr.SetCounterInfo(true,dungeon_mgr.CurTemplID);
            }

            DlgBattleResult t = UEGlobal.GetUIMan().OpenDialog<DlgBattleResult>(false);

            if (t != null)
            {
                t.Init(battleResult);
            }
        }

        UEGrowthyMan.SendBattleDungeonEvent(battleResult);
		
        return 0;
    }

    /// <summary>
    /// Copies the host's battle statistics and each faction's score and kill count into the battle
    /// manager, then refreshes the record dialog if it exists.
    /// </summary>
    public static int On_GSCmd_BATTLE_BRIEF_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CBattleBriefInfo briefInfo = gsCmd as UEGSS2CBattleBriefInfo;

        UEBattleMan man = UEGlobal.GetBattleMan();
        if (man != null)
        {
            man.MyFaction = briefInfo.myFaction;
            man.Score = briefInfo.score;
            man.Mine_num = briefInfo.mine_num;
            man.Kill_npc_num = briefInfo.kill_npc_num;
            man.Kill_player_num = briefInfo.kill_player_num;
            man.Death_num = briefInfo.death_num;

            // Faction 0 fills the attacker fields and faction 1 fills the defender fields. Other
            // factions are ignored, and a repeated faction overwrites the earlier entry.
            for (int i = 0; i < briefInfo.info.Length; i++)
            {
                if (briefInfo.info[i].battle_faction == 0)
                {
                    man.AttackerScore = briefInfo.info[i].scores;
                    man.AttackerKillPlayerNum = briefInfo.info[i].kill_player_num;
                }
                else if (briefInfo.info[i].battle_faction == 1)
                {
                    man.DefencerScore = briefInfo.info[i].scores;
                    man.DefencerKillPlayerNum = briefInfo.info[i].kill_player_num;
                }
            }
        }

        // The record dialog is refreshed even when no battle manager was found.
        DlgBattleRecord record = UEGlobal.GetUIMan().GetDialog<DlgBattleRecord>();
        if(record != null)
        {
            record.UpdateInfo();
        }

        return 0;
    }

    /// <summary>
    /// Starts the chaos war timer from the current template's config, using the same
    /// duration-plus-countdown formula, and shows the start countdown.
    /// </summary>
    public static int On_GSCmd_CHAOS_WAR_START(UEGSCmd gsCmd)
    {
        UEGSS2CChaosWarStart chaosStart = gsCmd as UEGSS2CChaosWarStart;

        UEDungeon dungeon = UEGlobal.GetDungeon();
        if (dungeon != null)
        {
            DYNAMIC_INSTANCE_CONFIG cfg = UEDataUtil.GetDungeonConfig(dungeon.CurTemplID);
            if (cfg != null)
            {
                dungeon.CountDownTime = (uint)(cfg.last_seconds + chaosStart.count_down);
                dungeon.UsedTime = 0;
            }
        }

        DlgBattleStart t = UEGlobal.GetUIMan().OpenDialog<DlgBattleStart>(false);
        if (t != null)
        {
            t.SetCutDownTime(chaosStart.count_down);
        }
		
        return 0;
    }

    public static int On_GSCmd_CHAOS_WAR_RESULT(UEGSCmd gsCmd)
    {
        //混乱战结束
        UEGSS2CChaosWarResult chaosResult = gsCmd as UEGSS2CChaosWarResult;
        // The result is stored on the chaos war manager together with the delayed-result flag. No
        // result dialog is opened in this handler.
        UEChaorsWarMan chaos_man = UEGlobal.GetChaorsWarMan();
        UEDungeon dungeon = UEGlobal.GetDungeon();
        if (chaos_man != null && dungeon != null)
        {
            // The remaining common award count is recorded against the current template id.
            chaos_man.SetTodayCommonAward(dungeon.CurTemplID,chaosResult.item_remain_num1);
            chaos_man.startResultDelay = true;
            chaos_man.gsChaosWar= chaosResult;
        }

        // The chaos war event is reported as DRAW whatever the outcome.
        UEGrowthyMan.SendChaosBattleDungeonEvent(GROWTHY_PLAYEND_PWIN.DRAW ,UEDungeon.DUNGEON_TYPE.CHAOS_WAR);
		
        return 0;
    }

    public static int On_GSCmd_CHAOS_WAR_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CChaosWarInfo chaosInfo = gsCmd as UEGSS2CChaosWarInfo;
        if (UEGlobal.GetChaorsWarMan() != null)
        {
            // The second argument is true when the victim is not the host, so the host's own
            // deaths are passed with false.
            UEGlobal.GetChaorsWarMan().AddInfo(chaosInfo, chaosInfo.victimInfo.roleId != UEGlobal.GetHostPlayerID());
        }
        return 0;
    }

    public static int On_GSCmd_ARENA_KILL_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CArenaKillInfo arenaKillInfo = gsCmd as UEGSS2CArenaKillInfo;
        if (UEGlobal.GetArenaMan() != null)
        {
            // Arena kill entries are added with true for every kill, with no check on who the
            // victim is.
            UEGlobal.GetArenaMan().AddInfo(arenaKillInfo, true);
        }
        return 0;
    }

    public static int On_GSCmd_BATTLE_KILL_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CBattleKillInfo battleKillInfo = gsCmd as UEGSS2CBattleKillInfo;
        if (UEGlobal.GetBattleMan() != null)
        {
            UEGlobal.GetChaorsWarMan().AddInfo(battleKillInfo, battleKillInfo.victimInfo.roleId != UEGlobal.GetHostPlayerID());
        }
        return 0;
    }

    //--------------大乱斗--------------------
    public static int On_GSCmd_Camp_Battle_Prepare(UEGSCmd gsCmd)
    {
        // Runs only while a game exists and the camp battle manager reports the host is in the
        // camp battle map. It shows a start countdown while preparation is still running and
        // always passes the war end time to the situation dialog.
        UEGSS2CCampWarPrepare gsCampWarPrepare = gsCmd as UEGSS2CCampWarPrepare;
        UECampBattleMan campBattleMan = UEGlobal.GetCampBattleMan();
        if (UEGlobal.GetGame() != null)
        {
            if (campBattleMan != null && campBattleMan.IsInCampBattleMap())
            {
                int time = UEGlobal.GetGame().GetServGMTTime();
                // Server time comes from GetServGMTTime; for example, a prepare end of 1000 at
                // time 970 shows a 30-second countdown, while 1000 or later shows none.
                if (gsCampWarPrepare.prepare_end_tm > time)
                {
                    //开始倒计时
                    DlgBattleStart t = UEGlobal.GetUIMan().OpenDialog<DlgBattleStart>(false);
                    if (t != null)
                    {
                        t.SetCutDownTime((int)gsCampWarPrepare.prepare_end_tm - time);
                    }
                }
                DlgCampSituation campSitu = UEGlobal.GetUIMan().OpenDialog<DlgCampSituation>(false);
                if (campSitu != null)
                {
                    // The war end time is set even when preparation has already ended.
                    campSitu.SetEndTime((int)gsCampWarPrepare.war_end_tm);
                }
            }
        }

        return 0;
    }

    public static int On_GsCmd_Camp_Battle_Progress(UEGSCmd gsCmd)
    {
        // Recolours tower and strongpoint markers on the map child dialog from the progress
        // arrays. Each marker is matched to a camp battle map point by point type and by a 1-based
        // index.
        UEGSS2CCampWarProgress gsCampWarProgress = gsCmd as UEGSS2CCampWarProgress;
        CampBattleConfig campBattleConfig = UEDataUtil.GetCampBattleConfig();
        UECampBattleMan campBattleMan = UEGlobal.GetCampBattleMan();
        
        DlgMapChild mapChild = UEGlobal.GetUIMan().GetDialog<DlgMapChild>();
        List<UIDataCampBattleMapPoint> campBattleMapPoints = UIDataUtil.GetLstCampBattleMapPoint();
        
        //更新据点信息
        if (mapChild != null && campBattleConfig != null && campBattleMan != null)
        {
            // icon and e are reused across both loops; each marker recomputes them before use.
            string icon = string.Empty;
            UECampBattleMan.CAMP_ENUM e = UECampBattleMan.CAMP_ENUM.NONE_CAMP;
            
            //Tower
            for (int j = 0; j < gsCampWarProgress.towers.Length; j++)
            {
                // Row 0 of towers belongs to camp A and row 1 to camp B.
                if (j == 0)//A阵营塔
                {
                    e = UECampBattleMan.CAMP_ENUM.CAMP_A;
                }

                if (j == 1)//B阵营塔
                {
                    e = UECampBattleMan.CAMP_ENUM.CAMP_B;
                }

                for (int i = 0, len = gsCampWarProgress.towers[j].Length; i < len; i++)
                { 
                    // The icon depends on the camp and on whether the tower's entry equals 1.
                    icon = campBattleMan.GetTowerIcon( e , gsCampWarProgress.towers[j][i] == 1 );
                    
                    if (campBattleMapPoints != null)
                    {
                        // Map point types 1 and 2 are camp A and camp B towers, and type 3 is used
                        // below for strongpoints.
                        int pointType = 0;
                        if (e == UECampBattleMan.CAMP_ENUM.CAMP_A)
                        {
                            pointType = 1;
                        }
                        if (e == UECampBattleMan.CAMP_ENUM.CAMP_B)
                        {
                            pointType = 2;
                        }

                        for (int k = 0; k < campBattleMapPoints.Count; k++)
                        {
                            // Point indexes are 1-based, so tower i = 0 matches the point with
                            // Index 1.
                            if (campBattleMapPoints[k].PointType == pointType && campBattleMapPoints[k].Index == (i + 1))
                            {
                                mapChild.ReSetSpecailPoint(campBattleMapPoints[k].id, icon, string.Empty);
                            }
                        }
                    }
                }
            }

            int camp_num = 2;
            // Strongpoints need two rows, one per camp. Row 1 is indexed with row 0's length, so
            // both rows must be at least that long.
            if (gsCampWarProgress.strongpoints.Length >= camp_num)
            {
                for (int i = 0, len = gsCampWarProgress.strongpoints[0].Length; i < len; i++)
                {
                    e = UECampBattleMan.CAMP_ENUM.NONE_CAMP;
                    // Camp A wins a tie when both rows hold 1. For example, row 0 = 0 and row 1 =
                    // 1 at column 2 gives CAMP_B on the type 3 point with Index 3, and zeros in
                    // both rows give NONE_CAMP.
                    if (gsCampWarProgress.strongpoints[0][i] == 1)
                    {
                        e = UECampBattleMan.CAMP_ENUM.CAMP_A;
                    }
                    else if (gsCampWarProgress.strongpoints[1][i] == 1)
                    {
                        e = UECampBattleMan.CAMP_ENUM.CAMP_B;
                    }

                    icon = campBattleMan.GetStrongPointIcon( e );
                    if (campBattleMapPoints != null)
                    {
                        for (int k = 0; k < campBattleMapPoints.Count; k++)
                        {
                            if (campBattleMapPoints[k].PointType == 3 && campBattleMapPoints[k].Index == (i + 1))
                            {
                                mapChild.ReSetSpecailPoint(campBattleMapPoints[k].id, icon, string.Empty);
                            }
                        }
                    }
                }
            }
        }

        return 0;
    }

    public static int On_GsCmd_Camp_Battle_PVP_Point(UEGSCmd gsCmd)
    {
        UEGSS2CCampWarPVPPoint gsCampWarPVPPoint = gsCmd as UEGSS2CCampWarPVPPoint;
        // OpenDialog is used, so the situation dialog is shown if needed before the camp points
        // are written.
        DlgCampSituation campSitu = UEGlobal.GetUIMan().OpenDialog<DlgCampSituation>(false);
        if (campSitu != null)
        {
            campSitu.SetPvpPoint(gsCampWarPVPPoint.CampAPoint, gsCampWarPVPPoint.CampBPoint);
        }

        // A negative WinCamp means the war is still running. A value of 0 or above closes the
        // situation dialog and opens the result dialog.
        if (gsCampWarPVPPoint.WinCamp >= 0)
        {
            UEGlobal.GetUIMan().CloseDialog<DlgCampSituation>();

            DlgCampResult dlgCampResult = UEGlobal.GetUIMan().OpenDialog<DlgCampResult>(false);
            if (dlgCampResult != null)
            {
                // Only 0 (camp A) and 1 (camp B) set a winner; a larger value opens the result
                // dialog without one.
                if (gsCampWarPVPPoint.WinCamp == 0)
                {
                    dlgCampResult.SetWinCamp(UECampBattleMan.CAMP_ENUM.CAMP_A);
                }

                if (gsCampWarPVPPoint.WinCamp == 1)
                {
                    dlgCampResult.SetWinCamp(UECampBattleMan.CAMP_ENUM.CAMP_B);
                }
            }
            // After a finished war, GetLeagueActivityConfig is called with 2.
            UEC2SDlv.GetLeagueActivityConfig(2);
        }
        
        return 0;
    }

    public static int On_GsCmd_Camp_War_Info_Re(UEGSCmd gsCmd)
    {
        UEGSS2CCampWarCampInfoRe gsMsgCampInfo = gsCmd as UEGSS2CCampWarCampInfoRe;
        // Opens the situation dialog if needed and writes both camp scores to it.
        DlgCampSituation campSitu = UEGlobal.GetUIMan().OpenDialog<DlgCampSituation>(false);
        if (campSitu != null)
        {
            campSitu.SetCampScore(gsMsgCampInfo.campAScore, gsMsgCampInfo.campBScore);
        }
        return 0;
    }

    public static int On_GsCmd_Gain_Camp_Reward_Item_Re(UEGSCmd gsCmd)
    {
        UEGSS2CGainCampRewardItemRe gsMsgCampAward = gsCmd as UEGSS2CGainCampRewardItemRe;

        // A non-zero result is shown as a game-server error message, and the handler returns
        // before any award state changes.
        if (gsMsgCampAward.result != 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((GNET.GS_ERROR)gsMsgCampAward.result));
            return 0;
        }

        DlgTheCamp theCampDlg = UEGlobal.GetUIMan().GetDialog<DlgTheCamp>();
        if (theCampDlg != null)
        {
            // The dialog and the manager are each updated only if present; the dialog is keyed by
            // reward_level.
            theCampDlg.SetAwardState( gsMsgCampAward.reward_level, UECampBattleMan.CAMP_PVE_AWARD_STATE.GETTEN);
        }

        UECampBattleMan campBattleMan = UEGlobal.GetCampBattleMan();
        if (campBattleMan != null)
        {
            if (campBattleMan.Pve_Award_State != null)
            {
                // reward_level is 1-based, so level 1 writes slot 0; a level of 0 or one beyond
                // the array length throws here.
                campBattleMan.Pve_Award_State[gsMsgCampAward.reward_level - 1] = UECampBattleMan.CAMP_PVE_AWARD_STATE.GETTEN;
            }
        }
        // The success notice is shown whether or not the dialog or manager was found.
        UEGlobal.ShowNotify(UEGlobal.GetString("CAMP_GET_PVE_LV_AWAED"));
        
        return 0;
    }

    //血色竞技场
    public static int On_GSCmd_BloodArena_BuffInfo(UEGSCmd gsCmd)
    {
        // Clears the blood arena screen before a new buff choice. It closes the death, result and
        // start dialogs and empties the manager's ranking info. It then shows either the
        // stage-clear dialog or the card choice, depending on time_out.
        UEGSS2CBloodArenaBuffChoose bloodBuffChoose = gsCmd as UEGSS2CBloodArenaBuffChoose;
        // These dialogs are closed and the info is cleared before the null check, so even a
        // mismatched command resets the screen.
        DlgVision3V3Death death = UIManager.Instance.GetDialog<DlgVision3V3Death>();
        if (death != null)
        {
            death.Close();
        }

        DlgVision3V3Result dlgVision3V3Result = UIManager.Instance.GetDialog<DlgVision3V3Result>();
        if(dlgVision3V3Result != null)
        {
            dlgVision3V3Result.Close();
        }

        DlgVision3V3Start dlgVision3V3Start = UIManager.Instance.GetDialog<DlgVision3V3Start>();
        if (dlgVision3V3Start != null)
        {
            dlgVision3V3Start.Close();
        }
        
        //清除排行榜信息
        UEBloodArenaMan man = UEGlobal.GetBloodArenaMan();
        if (man != null)
        {
            man.ClearAllInfo();
        }

        //如果没有信息
        if(bloodBuffChoose == null)
        {
            return 0;
        }

        // A time_out above 20 is split: the excess becomes the clear time for the win dialog, and
        // the command's own time_out is capped at 20.
        if(bloodBuffChoose.time_out > 20)
        {
            // For example, a time_out of 35 gives _Time 15 and rewrites time_out to 20 on the same
            // command object passed to SetInfo.
            uint _Time = bloodBuffChoose.time_out - 20;
            bloodBuffChoose.time_out = 20;
            DlgVision3V3Win bloodWin = UIManager.Instance.OpenDialog<DlgVision3V3Win>(false);
            if (bloodWin != null)
            {
                //传入过关时间
                bloodWin.SetInfo(bloodBuffChoose,_Time);
            }
        }
        else     //正常卡牌选择
        {
            //开启Buff
            DlgVision3V3Buff bloodBuff = UIManager.Instance.OpenDialog<DlgVision3V3Buff>(false);
            // With a time_out of 20 or less, the buff dialog is opened and filled straight from
            // the command.
            if (bloodBuff != null)
            {
                bloodBuff.UpdateBuff(bloodBuffChoose);
            }
        }
        return 0;
    }

    //血色竞技场战斗开始
    public static int On_GSCmd_BloodArena_Start(UEGSCmd gsCmd)
    {
        // Starts a blood arena round. It sets the dungeon timer from the blood arena template,
        // opens the start dialog, then closes the death, buff, result and message-box dialogs.
        UEGSS2CBloodArenaStart bloodArenaStart = gsCmd as UEGSS2CBloodArenaStart;
        if(bloodArenaStart == null)
        {
            return 0;
        }
        
        //修改副本的background时间和我自己的时间
        UEDungeon dungeon_mgr = UEGlobal.GetDungeon();
        if (dungeon_mgr != null)
        {
            DYNAMIC_INSTANCE_CONFIG cfg = UEDataUtil.GetDungeonConfig((uint)UEDungeon.DUNGEON_TEMPLATE.BLOOD_ARENA_TEMPLATE);
            if (cfg != null)
            {
                // For example, a last_seconds of 180 plus a count_down of 5 gives a CountDownTime
                // of 185.
                dungeon_mgr.CountDownTime = (uint)(cfg.last_seconds + bloodArenaStart.count_down);
                dungeon_mgr.UsedTime = 0;
            }
        }

        //显示开始UI
        DlgVision3V3Start bloodStart = UEGlobal.GetUIMan().OpenDialog<DlgVision3V3Start>(false);
        // The start dialog receives the whole command along with its countdown.
        if (bloodStart != null)
        {
            bloodStart.UpdataInfo(bloodArenaStart, bloodArenaStart.count_down);
        }

        DlgVision3V3Death bloodDeath = UIManager.Instance.GetDialog<DlgVision3V3Death>();
        if(bloodDeath != null)
        {
            bloodDeath.Close();
        }

        DlgVision3V3Buff bloodBuff = UIManager.Instance.GetDialog<DlgVision3V3Buff>();
        if (bloodBuff != null)
        {
            bloodBuff.Close();
        }

        DlgVision3V3Result dlgVision3V3Result = UIManager.Instance.GetDialog<DlgVision3V3Result>();
        if (dlgVision3V3Result != null)
        {
            dlgVision3V3Result.Close();
        }

        // Any open message box is closed as the round starts.
        DlgMsgBox dlgMsgBox = UIManager.Instance.GetDialog<DlgMsgBox>();
        if(dlgMsgBox != null)
        {
            dlgMsgBox.Close();
        }
        return 0;
    }

    //血色竞技场战斗结果
    public static int On_GSCmd_BloodArena_Result(UEGSCmd gsCmd)
    {
        // Shows the blood arena result. The run counts as complete only when pass equals the
        // configured section count, and that flag drives both the dialog and the event.
        UEGSS2CBloodArenaResult bloodArenaResult = gsCmd as UEGSS2CBloodArenaResult;
        if(bloodArenaResult == null)
        {
            return 0;
        }

        // Without the blood arena config, no result UI is shown and no event is sent.
        BLOOD_ARENA_CONFIG allSection = UEBloodArenaMan.GetBloodArenaConfig();
        if (allSection == null)
        {
            return 0;
        }

        // For example, with 5 sections a pass of 5 sets all to true, and a pass of 3 leaves it
        // false.
        bool all = (allSection.section_num == bloodArenaResult.pass);
        // The result dialog opens first; the buff, start and death dialogs are closed after it.
        DlgVision3V3Result dlgVision3V3Result = UIManager.Instance.OpenDialog<DlgVision3V3Result>(false);
        if(dlgVision3V3Result != null)
        {
            dlgVision3V3Result.ShowResult(all, bloodArenaResult.pass);
        }


        //关闭Buff界面
        DlgVision3V3Buff bloodBuff = UIManager.Instance.GetDialog<DlgVision3V3Buff>();
        if (bloodBuff != null)
        {
            bloodBuff.Close();
        }

        //关闭战斗开始界面
        DlgVision3V3Start dlgVision3V3Start = UIManager.Instance.GetDialog<DlgVision3V3Start>();
        if (dlgVision3V3Start != null)
        {
            dlgVision3V3Start.Close();
        }
        //关闭死亡界面
        DlgVision3V3Death bloodDeath = UIManager.Instance.GetDialog<DlgVision3V3Death>();
        if(bloodDeath != null)
        {
            bloodDeath.Close();
        }

        // A full clear reports WIN, and anything less reports FAIL.
        UEGrowthyMan.SendChaosBattleDungeonEvent(all ? GROWTHY_PLAYEND_PWIN.WIN : GROWTHY_PLAYEND_PWIN.FAIL, UEDungeon.DUNGEON_TYPE.BLOODARENA);

        return 0;
    }

    //血色竞技场排行榜
    public static int On_GSCmd_BloodArena_BriefInfo(UEGSCmd gsCmd)
    {
        UEGSS2CBloodArenaBrief_info bloodArenaRank = gsCmd as UEGSS2CBloodArenaBrief_info;
        if(bloodArenaRank == null)
        {
            return 0;
        }
        return 0;
    }

    //血色竞技场Buff购买
    public static int On_GSCmd_BloodArena_BuffBuy(UEGSCmd gsCmd)
    {
        UEGSS2CBloodBuffBuy bloodBuff = gsCmd as UEGSS2CBloodBuffBuy;
        if(bloodBuff == null)
        {
            return 0;
        }

        // The purchase reply reaches the buff dialog only if that dialog is loaded; nothing else
        // records it.
        DlgVision3V3Buff dlg = UIManager.Instance.GetDialog<DlgVision3V3Buff>();
        if (dlg != null)
        {
            dlg.BuffBuyRe(bloodBuff);
        }
        return 0;
    }

    //血色竞技场排名通道
    public static int On_GsCmd_BloodArena_PassData(UEGSCmd gsCmd)
    {
        // Saves the server's clear data through the static UEBloodArenaMan.UpdatePassData, then
        // refreshes the section view if the blood arena dialog exists.
        UEGSS2CBloodArenaPASSDATA bloodPass = gsCmd as UEGSS2CBloodArenaPASSDATA;
        if (bloodPass == null)
        {
            return 0;
        }

        //保存服务器的通关信息
        UEBloodArenaMan.UpdatePassData(bloodPass);

        // The data is saved before this check, so it is kept even when no dialog is loaded.
        DlgVision3V3 blood3v3 = UIManager.Instance.GetDialog<DlgVision3V3>();
        if (blood3v3 != null)
        {
            blood3v3.UpdateSectoinInformation();
        }
        return 0;
    }

    //血色竞技场死亡信息
    public static int On_GSCmd_BloodArena_KillInfo(UEGSCmd gsCmd)
    {
        UEGSS2CBloodArenaKillInfo bloodArenaReult = gsCmd as UEGSS2CBloodArenaKillInfo;
        // Every kill is added to the manager with true, whoever the victim is.
        if(UEGlobal.GetBloodArenaMan() != null)
        {
            UEGlobal.GetBloodArenaMan().AddInfo(bloodArenaReult, true);
        }

        // The death dialog opens only when the victim's roleid equals the host player id.
        if (null != bloodArenaReult && bloodArenaReult.victimplayer.roleid == UEGlobal.GetHostPlayerID())
        {
            UIManager.Instance.OpenDialog<DlgVision3V3Death>(false);
        }
        return 0;
    }

    //血色竞技场玩家跨线
    public static int On_GsCmd_BloodArena_PlayerNotLogin(UEGSCmd gsCmd)
    {
        // Builds one notice listing players who have not logged in. Names are joined with the
        // BLOOD_PLAYER_NOT_LOGIN1 text, and the BLOOD_PLAYER_NOT_LOGIN2 text is appended once at
        // the end.
        UEGSS2CBloodPlayerNotLogin bloodNotLogin = gsCmd as UEGSS2CBloodPlayerNotLogin;
        if(bloodNotLogin == null)
        {
            return 0;
        }

        // A count of 0 shows nothing.
        if (bloodNotLogin.player_count == 0)
        {
            return 0;
        }

        // str starts as null; appending to null in C# yields just the appended text, so the first
        // name needs no special case.
        string str = null;
        // The loop is bounded by player_count, not by infos.Length, so infos must hold at least
        // player_count entries.
        for (int i = 0; i < bloodNotLogin.player_count; i++ )
        {
            //最后一个玩家不需要添加顿号
            if (i == bloodNotLogin.player_count - 1)
            {
                // The last name gets no separator; for example, names A, B and C give A,
                // separator, B, separator, C, then the suffix.
                if (bloodNotLogin.infos[i].name != null)
                {
                    str += bloodNotLogin.infos[i].name;
                }
            }
            else
            {
                if (bloodNotLogin.infos[i].name != null)
                {
                    str += bloodNotLogin.infos[i].name;
                    str += UEGlobal.GetString("BLOOD_PLAYER_NOT_LOGIN1");
                }
            }
        }
        
        // str stays null when every name is null, and then no notice is shown.
        if(str != null)
        {
            str += UEGlobal.GetString("BLOOD_PLAYER_NOT_LOGIN2");
            UEGlobal.ShowNotify(str);
        }

        return 0;
    }

    //玄武试炼
    public static int On_GsCmd_Tower_Re(UEGSCmd gsCmd)
    {
        // Passes the tower reply to the dungeon manager first, then notifies the tower dialog and
        // refreshes the main dialog's tower bonus display.
        UEGSS2CTowerRe towerCmd = gsCmd as UEGSS2CTowerRe;
        if (towerCmd != null)
        {
            UEDungeon dungeon = UEGlobal.GetDungeon();
            if (dungeon != null)
            {
                dungeon.OnTowerInfoRe(towerCmd);
            }

            DlgHundredTower dlgTower = UEGlobal.GetUIMan().GetDialog<DlgHundredTower>();
            if (dlgTower != null)
            {
                dlgTower.OnCmdTowerReCallBack();
            }

            DlgMain dlgMain = UEGlobal.GetUIMan().GetDialog<DlgMain>();
            if (dlgMain != null)
            {
                dlgMain.UpdateTowerExpAddDisPlay(true);
            }
        }

        return 0;
    }

    public static int On_GsCmd_TowerLayer_Re(UEGSCmd gsCmd)
    {
        // Updates the tower dialog with the layer data. It shows the tower result only when the
        // current dungeon is a tower and the host is inside an instance.
        UEGSS2CTowerLayerRe towerLayerCmd = gsCmd as UEGSS2CTowerLayerRe;
        if (towerLayerCmd != null)
        {
            DlgHundredTower dlgTower = UIManager.Instance.GetDialog<DlgHundredTower>();
            if (dlgTower != null)
            {
                dlgTower.OnDataRecieve(towerLayerCmd);
            }

            UEDungeon dungeon = UEGlobal.GetDungeon();
            if (dungeon != null)
            {
                // Outside a tower instance, only the dialog is updated.
                if (dungeon.GetDungeonType() == UEDungeon.DUNGEON_TYPE.TOWER && UEPlayerUtil.IsHostInInstance())
                {
                    dungeon.ShowTowerResult(towerLayerCmd);
                }
            }
        }

        return 0;
    }

    public static int On_GsCmd_Tower_Buy_Challenge_Re(UEGSCmd gsCmd)
    {
        UEGSS2CBuyTowerChallengeTimeRe towerTicketCmd = gsCmd as UEGSS2CBuyTowerChallengeTimeRe;
        if (towerTicketCmd != null)
        {
            // A retcode of 0 updates the dungeon and the tower dialog with the purchase; any other
            // code is shown as a game-server error.
            if (towerTicketCmd.retcode == 0)
            {
                UEDungeon dungeon = UEGlobal.GetDungeon();
                if (dungeon != null)
                {
                    dungeon.OnBuyTowerTicketRe(towerTicketCmd);
                }
                DlgHundredTower dlgTower = UIManager.Instance.GetDialog<DlgHundredTower>();
                if (dlgTower != null)
                {
                    dlgTower.OnBuyTowerTicketRe(towerTicketCmd);
                }
            }
            else
            {
                UEGlobal.ShowNotify(UEGlobal.GetGSErrorMsg((GNET.GS_ERROR)towerTicketCmd.retcode));
            }
        }

        return 0;
    }

    public static int On_GsCmd_Instance_Item_Drop(UEGSCmd gsCmd)
    {
        // Drop info is handed to the dungeon manager, and the handler does nothing when the cast
        // fails or there is no dungeon.
        UEGSS2CInstanceItemDrop gsCmdDropItemInfo = gsCmd as UEGSS2CInstanceItemDrop;
        if (gsCmdDropItemInfo != null)
        {
            UEDungeon dungeon = UEGlobal.GetDungeon();
            if (dungeon != null)
            {
                dungeon.OnDropItemInfo(gsCmdDropItemInfo);
            }
        }

        return 0;
    }

    //皇陵秘录
    public static int On_GSCmd_PLAYER_TRANSFORM_START(UEGSCmd gsCmd)
    {
        // Starts a transform instance. It sets the timer from the current template, shows the
        // start countdown, passes the start to the transform manager and refreshes the record
        // dialog last.
        UEGSS2CPlayerTransformInstStart cmd = gsCmd as UEGSS2CPlayerTransformInstStart;
        if (cmd != null)
        {
            UEDungeon dungeon = UEGlobal.GetDungeon();
            if (dungeon != null)
            {
                DYNAMIC_INSTANCE_CONFIG cfg = UEDataUtil.GetDungeonConfig(dungeon.CurTemplID);
                if (cfg != null)
                {
                    // Same formula as the other start handlers: last_seconds plus count_down, with
                    // UsedTime reset to 0.
                    dungeon.CountDownTime = (uint)(cfg.last_seconds + cmd.count_down);
                    dungeon.UsedTime = 0;
                }
            }

            DlgBattleStart battleStart = UEGlobal.GetUIMan().OpenDialog<DlgBattleStart>(false);
            if (battleStart != null)
            {
                battleStart.SetCutDownTime(cmd.count_down);
            }

            UEPlayerTransformMan man = UEGlobal.GetPlayerTransformMan();
            if (man!= null)
            {
                man.OnInstStartCmd(cmd);
            }

            DlgPlayerTransformRecord dlg = UEGlobal.GetUIMan().GetDialog<DlgPlayerTransformRecord>();
            if (dlg != null)
            {
                dlg.UpdateInfo();
            }
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_TRANSFORM_KILL_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerTransformKillInfo cmd = gsCmd as UEGSS2CPlayerTransformKillInfo;

        // The manager first handles the kill, then adds it to its kill info with true, and only
        // then is the record dialog refreshed.
        UEPlayerTransformMan man = UEGlobal.GetPlayerTransformMan();
        if (man != null)
        {
            man.OnKillInfoCmd(cmd);
            man.AddInfo(cmd, true);
        }

        DlgPlayerTransformRecord dlg = UEGlobal.GetUIMan().GetDialog<DlgPlayerTransformRecord>();
        if (dlg != null)
        {
            dlg.UpdateInfo();
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_TRANSFORM_RESULT(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerTransformInstResult cmd = gsCmd as UEGSS2CPlayerTransformInstResult;

        // The result reaches the manager before the record refresh and the result dialog;
        // InitPlayerTransform takes no argument from the command.
        UEPlayerTransformMan man = UEGlobal.GetPlayerTransformMan();
        if (man != null)
        {
            man.OnResultCmd(cmd);
        }

        DlgPlayerTransformRecord dlg = UEGlobal.GetUIMan().GetDialog<DlgPlayerTransformRecord>();
        if (dlg != null)
        {
            dlg.UpdateInfo();
        }

        DlgBattleResult dluBattleResult = UEGlobal.GetUIMan().OpenDialog<DlgBattleResult>(false);
        if (dluBattleResult != null)
        {
            dluBattleResult.InitPlayerTransform();
        }

        return 0;
    }

    public static int On_GSCmd_PLAYER_TRANSFORM_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerTransformInstInfo cmd = gsCmd as UEGSS2CPlayerTransformInstInfo;

        // Score sync goes to the transform manager, and then the record dialog is refreshed if
        // present.
        UEPlayerTransformMan man = UEGlobal.GetPlayerTransformMan();
        if (man != null)
        {
            man.OnSyncScoreCmd(cmd);
        }

        DlgPlayerTransformRecord dlg = UEGlobal.GetUIMan().GetDialog<DlgPlayerTransformRecord>();
        if (dlg != null)
        {
            dlg.UpdateInfo();
        }

        return 0;
    }

    //梭梭拉玛迷宫
    public static int On_GSCmd_APOCALYPSE_DROP(UEGSCmd gsCmd)
    {
        UEGSS2CApocalypseMazeDrop cmd = gsCmd as UEGSS2CApocalypseMazeDrop;
        // The drop command goes to the maze manager as returned by the cast.
        UEHostApocalypseMaze man = UEGlobal.GetApocalypseMazeMan();
        if (man != null)
        {
            man.OnGsCmdApocalypseMazeDropItemRe(cmd);
        }

        return 0;
    }

    public static int On_GSCmd_APOCALYPSE_RE(UEGSCmd gsCmd)
    {
        UEGSS2CApocalypseMazeRe cmd = gsCmd as UEGSS2CApocalypseMazeRe;
        // Operation replies go to the maze manager, and nothing happens here when the manager is
        // missing.
        UEHostApocalypseMaze man = UEGlobal.GetApocalypseMazeMan();
        if (man != null)
        {
             man.OnGsCmdApocalypseMazeOpRe(cmd);
        }

        return 0;
    }

    public static int On_GSCmd_APOCALYPSE_INFO(UEGSCmd gsCmd)
    {
        UEGSS2CApocalypseMazeInfo cmd = gsCmd as UEGSS2CApocalypseMazeInfo;
        // Maze info is forwarded unchanged to the maze manager.
        UEHostApocalypseMaze man = UEGlobal.GetApocalypseMazeMan();
        if (man != null)
        {
           man.OnGsCmdApocalypseMazeInfo(cmd);
        }

        return 0;
    }

    /// <summary>
    /// Binds every handler in this class to its command id; with a null handler nothing is
    /// registered.
    /// </summary>
    public static void RegistGSCmdDungeon(UEGSCmdHandler handler)
    {
        if (handler == null)
        {
            return;
        }

        // The instance commands use literal ids 100 to 111, and each id's command name is noted
        // beside it.
        handler.RegisterCmdHandler(100, On_GSCmd_INSTANCE_CREATE_RESULT);//GS_S2C_INSTANCE_CREATE_RESULT(100)
        handler.RegisterCmdHandler(101, On_GSCmd_INSTANCE_CREATE_ASK);//GS_S2C_INSTANCE_CREATE_ASK(101)
        handler.RegisterCmdHandler(102, On_GSCmd_INSTANCE_CREATE_NOTIFY);//GS_S2C_INSTANCE_CREATE_NOTIFY(102)
        handler.RegisterCmdHandler(103, On_GSCmd_INSTANCE_ENTER_RESULT);//GS_S2C_INSTANCE_ENTER_RESULT(103)
        handler.RegisterCmdHandler(104, On_GSCmd_INSTANCE_LEAVE_TIME_NOTIFY);//GS_S2C_INSTANCE_LEAVE_TIME_NOTIFY(104)
        handler.RegisterCmdHandler(105, On_GSCmd_INSTANCE_AWARD);//GS_S2C_INSTANCE_AWARD(105)
        handler.RegisterCmdHandler(106, On_GSCmd_INSTANCE_ENTER_FIRSTTIME);//GS_S2C_INSTANCE_ENTER_FIRSTTIME(106)
        handler.RegisterCmdHandler(107, On_GSCmd_PLAYER_INSTANCE_INFO);//GS_S2C_PLAYER_INSTANCE_INFO(107)
        handler.RegisterCmdHandler(108, On_GSCmd_INSTANCE_GRADE);//GS_S2C_INSTANCE_GRADE(108)
        handler.RegisterCmdHandler(109, On_GSCmd_PLAYER_INSTANCE_GRADES_DATA);//GS_S2C_PLAYER_INSTANCE_GRADES_DATA(109)
        handler.RegisterCmdHandler(110, On_GSCmd_PLAYER_INSTANCE_TIMES_DATA);//GS_S2C_PLAYER_INSTANCE_TIMES_DATA(110)
        handler.RegisterCmdHandler(111, On_GSCmd_INSTANCE_WIPEOUT_RE);//GS_S2C_INSTANCE_WIPEOUT_RE(111)

        //PVP
        handler.RegisterCmdHandler(241, On_GSCmd_PVP_INSTANCE_AWARD);//GS_S2C_PVPLADDER_CHALLENGE_AWARD(241)

        // The battle info id 166 sits between the PVP id and the 3v3 ids; registration order does
        // not follow id order.
        handler.RegisterCmdHandler(166, On_GSCmd_INSTANCE_BATTLE_INFO);//GS_S2C_INSTANCE_BATTLE_INFO(166)

        //3v3
        handler.RegisterCmdHandler(162, On_GSCmd_Arena_Info);
        // The 3v3 ids 162, 155 and 156 are literals, as are the 5v5, chaos war and kill-info ids
        // below.
        handler.RegisterCmdHandler(155, On_GSCmd_ARENA_BATTLE_START);
        handler.RegisterCmdHandler(156, On_GSCmd_ARENA_BATTLE_RESULT);

        //5v5
        handler.RegisterCmdHandler(175, On_GSCmd_BATTLE_START);
        handler.RegisterCmdHandler(176, On_GSCmd_BATTLE_RESULT);
        handler.RegisterCmdHandler(174, On_GSCmd_BATTLE_BRIEF_INFO);

        //混乱战
        handler.RegisterCmdHandler(180, On_GSCmd_CHAOS_WAR_START);
        // Chaos war uses 180 and 181 for start and result, and 184 for the kill feed.
        handler.RegisterCmdHandler(181, On_GSCmd_CHAOS_WAR_RESULT);
        handler.RegisterCmdHandler(184, On_GSCmd_CHAOS_WAR_INFO);

        //杀人信息
        handler.RegisterCmdHandler(189, On_GSCmd_ARENA_KILL_INFO);
        // Id 190 goes to the battle kill handler, whose info is added to the chaos war manager.
        handler.RegisterCmdHandler(190, On_GSCmd_BATTLE_KILL_INFO);

        //------------------大乱斗--------------------
        handler.RegisterCmdHandler((int)GS_CMD.GS_CMD_CAMP_WAR_PREPARE_RE, On_GSCmd_Camp_Battle_Prepare);
        // The camp battle ids come from the GS_CMD enum cast to int instead of from literals.
        handler.RegisterCmdHandler((int)GS_CMD.GS_CMD_CAMP_WAR_PROGRESS_RE, On_GsCmd_Camp_Battle_Progress);
        handler.RegisterCmdHandler((int)GS_CMD.GS_CMD_CAMP_WAR_PVP_POINT_RE, On_GsCmd_Camp_Battle_PVP_Point);
        handler.RegisterCmdHandler((int)GS_CMD.GS_CMD_CAMP_WAR_CAMP_INFO_RE, On_GsCmd_Camp_War_Info_Re);
        handler.RegisterCmdHandler((int)GS_CMD.GS_CMD_GAIN_CAMP_REWARD_ITEM_RE, On_GsCmd_Gain_Camp_Reward_Item_Re);
      

        //血色竞技场
        handler.RegisterCmdHandler(290, On_GSCmd_BloodArena_BuffInfo);
        // The blood arena ids lie between 286 and 302 and are registered in no numeric order.
        handler.RegisterCmdHandler(288, On_GSCmd_BloodArena_Start);
        handler.RegisterCmdHandler(289, On_GSCmd_BloodArena_Result);

        handler.RegisterCmdHandler(286, On_GSCmd_BloodArena_KillInfo);
        handler.RegisterCmdHandler(301, On_GsCmd_BloodArena_PassData);
        handler.RegisterCmdHandler(302, On_GsCmd_BloodArena_PlayerNotLogin);

        handler.RegisterCmdHandler(287, On_GSCmd_BloodArena_BriefInfo);
        handler.RegisterCmdHandler(293, On_GSCmd_BloodArena_BuffBuy);

        //玄武试炼
        handler.RegisterCmdHandler((int)GS_CMD.GS_CMD_TOWER_RE, On_GsCmd_Tower_Re);
        // The tower, instance drop, transform and maze ids also come from GS_CMD.
        handler.RegisterCmdHandler((int)GS_CMD.GS_CMD_TOWER_LAYER_RE, On_GsCmd_TowerLayer_Re);
        handler.RegisterCmdHandler((int)GS_CMD.GS_CMD_BUY_TOWER_CHALLENGE_TIME_RE, On_GsCmd_Tower_Buy_Challenge_Re);
        handler.RegisterCmdHandler((int)GS_CMD.GS_CMD_INSTANCE_ITEM_DROP, On_GsCmd_Instance_Item_Drop);
        
        //皇陵秘录
        handler.RegisterCmdHandler((int)GS_CMD.GS_CMD_PLAYER_TRANSFORM_INST_INFO, On_GSCmd_PLAYER_TRANSFORM_INFO);
        // The transform info, kill, result and start commands are each bound to their own handler.
        handler.RegisterCmdHandler((int)GS_CMD.GS_CMD_PLAYER_TRANSFORM_INST_KILL_INFO, On_GSCmd_PLAYER_TRANSFORM_KILL_INFO);
        handler.RegisterCmdHandler((int)GS_CMD.GS_CMD_PLAYER_TRANSFORM_INST_RESULT, On_GSCmd_PLAYER_TRANSFORM_RESULT);
        handler.RegisterCmdHandler((int)GS_CMD.GS_CMD_PLAYER_TRANSFORM_INST_START, On_GSCmd_PLAYER_TRANSFORM_START);

        // The three maze commands close the registration list.
        handler.RegisterCmdHandler((int)GS_CMD.GS_CMD_APOCALYPSE_DROP, On_GSCmd_APOCALYPSE_DROP);
        handler.RegisterCmdHandler((int)GS_CMD.GS_CMD_APOCALYPSE_RE, On_GSCmd_APOCALYPSE_RE);
        handler.RegisterCmdHandler((int)GS_CMD.GS_CMD_APOCALYPSE_INFO, On_GSCmd_APOCALYPSE_INFO);
    }
};
