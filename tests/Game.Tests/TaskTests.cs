using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

// The host's jobs (tasks, adventure, dungeons, arena and duel, transform, quick goto) through the
// first commit's managers, handlers and dialogs, with the host entered into a world as the game
// does it (start, then SyraTixRun.StartGame).
public class TaskTests : TestGame
{
    public TaskTests()
    {
        // The shipped data: its achievement table (main category 1 holds sub-categories 2 and 3,
        // which hold achievements 300 and 301) and its daily list (daily task 102).
        StartToLogin();
        // The server chosen on the server list (the shipped list's local one), as the session keeps
        // it once connected.
        UEGlobal.GetServerListMan().SetSelectID(1, 0);
        UEServerInfo server = UEGlobal.GetServerListMan().GetSelectServer();
        Assert.NotNull(server);
        typeof(UESession).GetProperty("curSever").SetValue(UEGlobal.GetSession(), server);
        StartGame();
    }

    // Handled as it is, not read back: some of these commands do not unmarshal what their Marshal
    // writes.
    static int Receive(UEGSCmd cmd)
    {
        return new UEGSCmdHandler().ProcessCmd(cmd);
    }

    // ---- tasks ----

    [Fact]
    public void TaskIsAskedForAndTheTaskListShowsIt()
    {
        // the shipped main task 100: one target of score 1, 100 gold
        Assert.Equal(UEHostTask.TaskState.NotSelf_Acceptable, UEGlobal.GetHostTaskMan().GetTaskState(100));

        // Taking the task sends the request notify with the task id.
        Assert.True(UEHostTask.TrackTask(100));
        UEGSC2STaskNotify req = Assert.IsType<UEGSC2STaskNotify>(Assert.Single(Sent()));
        Assert.Equal((byte)UETaskDef.ECliNotif.enumCliNotifyReqTask, req.notify_type);
        Assert.Equal(100u, req.task_id);

        // The server's task list: the task held, its target not yet reached.
        UEGSS2CTaskList list = new UEGSS2CTaskList();
        InfoTask held = new InfoTask { taskTID = 100, NPCID = UENetDef.OBJPREFLAG_NPC | 9, finishedSubTargetList = new List<uint>(), subTargetIDList = new List<uint> { 0 },
            summonedUniteList = new List<long>(), slotNumMap = new Dictionary<int, int>() };
        list._taskList.Add(held);
        list._taskList.Add(new InfoTask { taskTID = 4242 });   // unknown to the data: left out
        Assert.Equal(0, Feed(list));

        UEHostTask host = UEGlobal.GetHostTaskMan();
        UETaskDef.ActiveTask main = host.GetActiveMainTask();
        Assert.Equal(100u, main.taskTID);
        Assert.Equal(UENetDef.OBJPREFLAG_NPC | 9, main.NPCID);
        Assert.Null(host.GetActiveTaskByID(4242));
        Assert.Equal(0u, main.GetCurrentScore());
        Assert.Equal(100L, main.taskTemp.GetGoldAwardPoint());
        Assert.Equal(UEHostTask.TaskState.OnSelf_CannotGetPrize_CanTracing, host.GetTaskState(100));

        // The main menu's task button opens the task window on its task list.
        DlgMainMenu menu = UEGlobal.GetUIMan().OpenDialog<DlgMainMenu>(false);
        menu._dailyTaskButton.SimulateClick();
        EngineLoop.RunFrame(kFrame);
        Assert.True(UEGlobal.GetUIMan().GetDialog<DlgTaskMain>().IsShow());
        DlgFeederTask feeder = UEGlobal.GetUIMan().GetDialog<DlgFeederTask>();
        Assert.True(feeder.IsShow());
        DlgFeederTask.FeederTaskParam row = Assert.Single(feeder._innerData);
        Assert.Equal("100", feeder._feederTaskScollView.GetCell(0).GetComponent<DlgFeederTaskCell>()._name.text);
        Assert.Equal(0u, row.curScore);
        Assert.Equal(1u, row.maxScore);

        // Traced, it closes the pages and leaves the main screen (the shipped SpecialDialog rows).
        Assert.True(UEHostTask.TrackTask(100));
        Assert.Null(UIManager.Instance.GetDialog<DlgTaskMain>());
        Assert.NotNull(Shown<DlgMain>());
    }

    [Fact]
    public void DailyRowClaimsTheAwardOfAFinishedTaskOnly()
    {
        // the shipped daily row's task 102 held and not yet finished
        UEGSS2CTaskList list = new UEGSS2CTaskList();
        InfoTask held = new InfoTask { taskTID = 102, finishedSubTargetList = new List<uint>(), subTargetIDList = new List<uint> { 0 },
            summonedUniteList = new List<long>(), slotNumMap = new Dictionary<int, int>() };
        list._taskList.Add(held);
        Receive(list);

        DlgDailyTask daily = UEGlobal.GetUIMan().OpenDialog<DlgDailyTask>(false);
        EngineLoop.RunFrame(kFrame);
        Assert.Equal(1, daily._taskList.GetCellCount());
        Assert.Equal("1", daily._taskList.GetCell(0).GetCellComponent<UILabel>(0).text);
        // not finished: the row runs the task's help, entering dungeon 101
        daily._taskList.SelectCell(0);
        Assert.Equal(101, Assert.IsType<UEGSC2SCreateInstance>(Assert.Single(Sent())).instance_id);
        Sent().Clear();
        // finished (state TS_FINISHED): the row claims its award
        held.taskState = 1;
        Receive(list);
        daily._taskList.SelectCell(0);
        UEGSC2STaskNotify claim = Assert.IsType<UEGSC2STaskNotify>(Assert.Single(Sent()));
        Assert.Equal((byte)UETaskDef.SCTaskOperation.enumTOGetAward, claim.notify_type);
        Assert.Equal(102u, claim.task_id);
        // the weekly tab lists the weekly row
        DlgWeeklyTask weekly = UEGlobal.GetUIMan().OpenDialog<DlgWeeklyTask>(false);
        Assert.Equal("2", weekly._taskList.GetCell(0).GetCellComponent<UILabel>(0).text);
    }

    [Fact]
    public void TaskIsRefusedBelowItsLevelWhenHeldAndWhenDone()
    {
        // The shipped main task 100 asking level 10, and branch task 101 redone up to 2 finishes,
        // counted in group 7.
        UETaskMan tasks = UEGlobal.GetTaskMan();
        tasks.GetTaskTempByID(100).taskDeliverConds.Add(new UETaskDef.UETask.TaskCond { deliverCondType = UETaskDef.ETaskCondition.enumTCLevel,
            lvParam = new UETaskDef.UETask.TaskCond.LvParam { premLvMin = 10 } });
        UETaskDef.UETask branch = tasks.GetTaskTempByID(101);
        branch.groupID = 7;
        branch.canRedo = branch.recFinishCount = true;
        branch.maxFinishCount = 2;
        UEHostTask host = UEGlobal.GetHostTaskMan();
        UEGlobal.GetHostPlayer().Level = 9;
        Assert.False(host.CheckCanReceiveTaskMannually(100));
        Assert.Equal(UEHostTask.TaskState.NotOnSelf_Unacceptable_NotCompleted, host.GetTaskState(100));
        UEHostTask.TrackTask(100);
        Assert.Empty(Sent());

        // Finished once (bits 200 and 201 of the bitset): a task that cannot be redone is refused.
        UEGlobal.GetHostPlayer().Level = 10;
        Assert.True(host.CheckCanReceiveTaskMannually(100));
        UEGSS2CTaskList list = new UEGSS2CTaskList();
        list._finishedTaskList.taskCount = 101;
        list._finishedTaskList.arrBitset = new byte[26];
        list._finishedTaskList.arrBitset[25] = 0x03;
        // Branch task 101 finished once of its two (group 7).
        list._taskFinishCounterInfo.count = 1;
        list._taskFinishCounterInfo.dataList = new[] { new UEGSS2CTaskList.FinishCounterData { groupID = 7, finishCount = 1 } };
        Receive(list);
        Assert.True(host.IsTaskComplete(100));
        Assert.False(host.CheckCanReceiveTaskMannually(100));
        Assert.Equal(UEHostTask.TaskState.NotOnSelf_Unacceptable_Completed, host.GetTaskState(100));
        Assert.Equal("1/2", host.GetTaskCompleteDes(101));
        Assert.True(host.CheckCanReceiveTaskMannually(101));

        // The second finish reaches the count limit.
        list._taskFinishCounterInfo.dataList[0].finishCount = 2;
        Receive(list);
        Assert.False(host.CheckCanReceiveTaskMannually(101));

        // A held task is not asked for again.
        list._taskFinishCounterInfo.count = 0;
        list._taskList.Add(new InfoTask { taskTID = 101, finishedSubTargetList = new List<uint>(), subTargetIDList = new List<uint>(),
            summonedUniteList = new List<long>(), slotNumMap = new Dictionary<int, int>() });
        Receive(list);
        Assert.False(host.CheckCanReceiveTaskMannually(101));
        Assert.Empty(Sent());
    }

    // ---- dungeons: the apocalypse maze ----

    // The template data with one instance config: id, type, then the record as load_data reads it.
    static void LoadInstance(uint id, UEDungeon.DUNGEON_TYPE type, int level = 0, int dailyLimit = 0)
    {
        MemoryStream body = new MemoryStream();
        BinaryWriter b = new BinaryWriter(body, Encoding.UTF8, true);
        b.Write(id); b.Write("maze");
        b.Write((int)id); b.Write((int)type);
        b.Write(0); b.Write(level); b.Write(level);   // difficulty, level, min_player_level
        b.Write(0); b.Write(0); b.Write(0);           // max_player_level, min_team_members, min_fight_value
        b.Write(dailyLimit);
        for (int i = 0; i < 4; i++) b.Write(0);       // last_seconds .. copy_wipeout_id
        b.Write(0);                                    // open times
        b.Write(0); b.Write(0); b.Write(0);            // premise item
        b.Write(0); b.Write(0);                        // premise dungeons, evaluations
        for (int i = 0; i < 6; i++) b.Write(0);       // first three-star rewards
        b.Write(0);                                    // reward items
        b.Flush();

        MemoryStream ms = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ms, Encoding.UTF8, true);
        w.Write(1); w.Write(1);
        w.Write(0); w.Write(0); w.Write(0); w.Write(0);
        w.Write(1);
        w.Write((int)DATA_TYPE.DT_DYNAMIC_INSTANCE_CONFIG); w.Write(1); w.Write((int)body.Length); w.Write(body.ToArray());
        ms.Position = 0;
        Assert.True(UEGlobal.GetDataMan().Load(ms));
    }

    // Floor 2, the host on grid 12 (the middle of the 5 x 5 board); grid 13 walls off the right.
    static UEGSS2CApocalypseMazeInfo MazeInfo()
    {
        UEGSS2CApocalypseMazeInfo info = new UEGSS2CApocalypseMazeInfo
        {
            instance_cur_hp = 800, instance_cur_layer = 2, instance_cur_grid = 12,
        };
        for (int i = 0; i < info.buff_data.Length; i++) info.buff_data[i] = new UEGSS2CApocalypseMazeInfo.buff_info();
        info.buff_data[0] = new UEGSS2CApocalypseMazeInfo.buff_info { buff_id = 71, buff_count = 2 };
        for (int i = 0; i < info.grid_data.Length; i++)
        {
            info.grid_data[i] = new UEGSS2CApocalypseMazeInfo.grid_info { grid_type = (int)UEHostApocalypseMaze.MAP_GRID_TYPE.APOCALYPSE_MAZE_NORMAL_MAP, map_type = 1, instance_id = 3001 };
        }
        info.grid_data[12].is_pass = 1;
        info.grid_data[13].grid_type = (int)UEHostApocalypseMaze.MAP_GRID_TYPE.APOCALYPSE_MAZE_CANNOT_GO;
        return info;
    }

    [Fact]
    public void MazeStateIsShownMovesAreAskedForAndTheFightEndsWithItsResult()
    {
        UEHostApocalypseMaze maze = UEGlobal.GetApocalypseMazeMan();
        Assert.True(maze.IsNeedToSelectLayer());

        // With no floor going on, the board hands over to the floor selection.
        DlgApocalypseMaze board = UEGlobal.GetUIMan().OpenDialog<DlgApocalypseMaze>(false);
        Assert.False(board.IsShow());
        DlgApocalypseFloorSelection floors = UEGlobal.GetUIMan().GetDialog<DlgApocalypseFloorSelection>();
        Assert.True(floors.IsShow());
        // Its first floor is open and the next ones locked; choosing the first asks for it once
        // confirmed.
        Assert.Equal(maze.GetLayerName(1), floors.floorSelections_View.GetCell(0).GetComponent<DlgApocalypseMazeFloorSelectionCell>().floor_Label.text);
        Assert.Equal("", floors.floorSelections_View.GetCell(1).GetComponent<DlgApocalypseMazeFloorSelectionCell>().floor_Label.text);
        floors.floorSelections_View.SelectCell(0);
        EngineLoop.RunFrame(kFrame);
        UEGlobal.GetUIMan().GetDialog<DlgMsgBox>()._okButton.SimulateClick();
        Assert.Equal(1, Assert.IsType<UEGSC2SApocalypseChooseLayer>(Assert.Single(Sent())).layer);
        Sent().Clear();

        // The server's maze state, then back on the board (as after a fight).
        Assert.Equal(0, Receive(MazeInfo()));
        Assert.False(maze.IsNeedToSelectLayer());
        Assert.Equal(2, maze.curFloorInfo.curFloor);
        Assert.True(maze.IsInPlayerCurrentPosition(12));
        UEHostApocalypseMaze.MazeBuffInfo buff = Assert.Single(maze.GetHostMazeBuffInfo());
        Assert.Equal(71, buff.buffId);
        maze.OnBackToGlobalWorld();
        EngineLoop.RunFrame(kFrame);
        board = UEGlobal.GetUIMan().GetDialog<DlgApocalypseMaze>();
        Assert.True(board.IsShow());
        Assert.Equal(string.Format(UEGlobal.GetString("APOCAL_PLAYER_LIFE"), 800), board.playerLife_Label.text);

        // Only the free neighbours can be walked to: not the wall, not a far grid.
        Assert.True(maze.IsPositionCanMove(11));
        Assert.False(maze.IsPositionCanMove(13));
        Assert.False(maze.IsPositionCanMove(0));
        Assert.False(maze.IsPositionCanMove(12));
        UEHostApocalypseMaze.GridMoveInfo[] moves = maze.GetMoveGridInfos(12);
        Assert.True(moves[1].isPositionValid);   // left
        Assert.False(moves[3].isPositionValid);  // right: the wall

        // Stepping onto grid 7 (above) asks the server; a wall asks nothing.
        maze.EnterGrid(13, false);
        Assert.Empty(Sent());
        maze.EnterGrid(7, false);
        UEGSC2SApocalypseMovePosition move = Assert.IsType<UEGSC2SApocalypseMovePosition>(Assert.Single(Sent()));
        Assert.Equal(7, move.grid_index);

        // A floor above the next one is locked; floor 1 is asked for.
        Sent().Clear();
        maze.SelectMazeLayer(5, false);
        Assert.Empty(Sent());
        maze.SelectMazeLayer(1, false);
        Assert.Equal(1, Assert.IsType<UEGSC2SApocalypseChooseLayer>(Assert.Single(Sent())).layer);

        // Money dropped in the fight, then the fight's grade: the maze result shows the win.
        Receive(new UEGSS2CApocalypseMazeDrop { drop_id = 0, drop_num = 30 });
        Assert.Equal(30, maze.GetHostMazeMoney());
        LoadInstance(3001, UEDungeon.DUNGEON_TYPE.APOCALYPSE_MAZE);
        Assert.Equal(0, Receive(new UEGSS2CInstanceGrade { inst_id = 3001, grade = 2 }));
        DlgApocalypseMazeResult result = UEGlobal.GetUIMan().GetDialog<DlgApocalypseMazeResult>();
        Assert.True(result.IsShow());
        Assert.True(result.winNode.gameObject.activeSelf);
        Assert.False(result.loseNode.gameObject.activeSelf);
    }

    // ---- arena and duel ----

    [Fact]
    public void DuelInviteIsAnsweredAndTheDuelGetsReady()
    {
        // The inviter's name is not known yet: nothing is offered until it is.
        UEGSS2CDuelRecvRequest invite = new UEGSS2CDuelRecvRequest { player_id = 777 };
        Assert.Equal((int)UEGSCmdHandler.E_HANDLE_RESULT.HANDLE_RETURN, Receive(invite));
        UEMessageCenterMan center = UEGlobal.GetMessageCenter();
        string desc = string.Format(UEGlobal.GetString("DUEL_REQUEST_MSG"), "Rival");
        Assert.False(center.HaveRepeatInvite(desc, 777));

        // Known (as the brief info brings it): the invite waits in the message center.
        UEGlobal.GetPlayerInfoCache().CachePlayerName(777, "Rival");
        Receive(invite);
        Assert.True(center.HaveRepeatInvite(desc, 777));

        // Accepting (the message center's callback) sends the reply; the server then prepares the duel.
        UEGSCmdDuel.DuelInviteCallback(true, new UEMessageCenterMan.InviteInfo { Roleid = 777 });
        UEGSC2SDuelReply reply = Assert.IsType<UEGSC2SDuelReply>(Assert.Single(Sent()));
        Assert.Equal(777, reply.who);
        Assert.True(reply.agree);
        Receive(new UEGSS2CDuelPrepare { player_id = 777, delay = 5 });
        UEPlayer.DUEL_INFO duel = UEGlobal.GetHostPlayer().DuelInfo;
        Assert.Equal(UEPlayer.DUEL_INFO.DUEL_STATE.STATE_PREPARE, duel.DuelState);
        Assert.Equal(5000, duel.DuelTimeCnt);
        DlgDuelPrepare prepare = UEGlobal.GetUIMan().GetDialog<DlgDuelPrepare>();
        Assert.True(prepare.IsShow());
        // The page counts the seconds left down; the start closes it.
        EngineLoop.RunFrame(kFrame);
        Assert.Equal("4", prepare._timeLabel.text);
        Receive(new UEGSS2CDuelStart { player_id = 777 });
        EngineLoop.RunFrame(kFrame);
        Assert.Null(Shown<DlgDuelPrepare>());
    }

    static GNET.Rpcdata.PlatformMemberInfo Member(long id, string name)
    {
        return new GNET.Rpcdata.PlatformMemberInfo { roleid = id, name = new GNET.Common.Octets(Encoding.Unicode.GetBytes(name)) };
    }

    [Fact]
    public void ArenaMatchIsShownWithWhoAccepted()
    {
        UEArenaMan arena = UEGlobal.GetArenaMan();
        long host = UEGlobal.GetHostPlayerID();
        // Signed up (the platform's reply), then matched with two others.
        arena.RegisterRe(new GNET.PlatformRegister_Re { tid = UEArenaMan.ARENA3V3_INSTANCEID, pool_id = 1 });
        Assert.Equal(UETeamPlatformBaseMan.TeamPlatform_STATE.Registered, arena.GetArenaState());
        GNET.PlatformTeamInvite found = new GNET.PlatformTeamInvite { tid = UEArenaMan.ARENA3V3_INSTANCEID, timeout = 20, wait_team_id = 9 };
        found.member_list.Add(Member(host, "Me"));
        found.member_list.Add(Member(2, "Ally"));
        found.member_list.Add(Member(3, "Friend"));
        arena.MatchOKRe(found);
        EngineLoop.RunFrame(kFrame);
        DlgArena3V3Match match = UEGlobal.GetUIMan().GetDialog<DlgArena3V3Match>();
        Assert.True(match.IsShow());
        Assert.Equal("0/3", match._readyLabel.text);

        // The host and one other accepted, one still waits: the host is ready.
        GNET.PlatformTeamInviteStatusNotify status = new GNET.PlatformTeamInviteStatusNotify { tid = UEArenaMan.ARENA3V3_INSTANCEID };
        status.accept_list.Add(Member(host, "Me"));
        status.accept_list.Add(Member(2, "Ally"));
        status.wait_list.Add(Member(3, "Friend"));
        arena.MemberStatusRe(status);
        Assert.Equal("2/3", match._readyLabel.text);
        Assert.Equal(UETeamPlatformBaseMan.TeamPlatform_STATE.Ready, arena.GetArenaState());

        // One left the match: the sign-up goes back to waiting and the match closes.
        status.wait_list.Clear();
        arena.MemberStatusRe(status);
        Assert.Equal(UETeamPlatformBaseMan.TeamPlatform_STATE.Registered, arena.GetArenaState());
        Assert.Null(UEGlobal.GetUIMan().GetDialog<DlgArena3V3Match>());

        // A ladder fight won to a new best rank: the result and the best rank show.
        Receive(new UEGSS2CPvpladderChallengeAward { iswin = 1, last_high_rank = 50, defender_rank = 30, bind_cash = 100 });
        DlgArenaResult result = UEGlobal.GetUIMan().GetDialog<DlgArenaResult>();
        Assert.True(result.IsShow());
        Assert.True(result._winNode.activeSelf);
        Assert.Equal("30", UEGlobal.GetUIMan().GetDialog<DlgArenaBestRanking>()._rankLabel.text);
        // A win that is no new best shows no best rank.
        UEGlobal.GetUIMan().CloseDialog<DlgArenaBestRanking>();
        Receive(new UEGSS2CPvpladderChallengeAward { iswin = 1, last_high_rank = 20, defender_rank = 30 });
        DlgArenaBestRanking best = UEGlobal.GetUIMan().GetDialog<DlgArenaBestRanking>();
        Assert.True(best == null || !best.IsShow());
    }

    // ---- player transform and QTE ----

    [Fact]
    public void TransformMatchEndsWithItsRanksAndAQteStartsOnTheServersWord()
    {
        UEPlayerTransformMan man = UEGlobal.GetPlayerTransformMan();
        long host = UEGlobal.GetHostPlayerID();

        // Matched: a cancel is refused from then on.
        man.RegisterRe(new GNET.PlatformRegister_Re { tid = (int)UEPlayerTransformMan.PLAYER_TRANSFORM_INST_ID });
        GNET.PlatformTeamInvite found = new GNET.PlatformTeamInvite { tid = (int)UEPlayerTransformMan.PLAYER_TRANSFORM_INST_ID, timeout = 20 };
        found.member_list.Add(Member(host, "Me"));
        man.MatchOKRe(found);
        man.CancelRegister();
        Assert.Equal(UETeamPlatformBaseMan.TeamPlatform_STATE.MatchOk, man.GetPlayerTransformState());

        // The match's result: the ranks kept and the battle result shown.
        UEGSS2CPlayerTransformInstResult result = new UEGSS2CPlayerTransformInstResult
        {
            player_count = 2,
            playerInfos = new[]
            {
                new UEGSS2CPlayerTransformInstResult.Player_Transform_Result_Player_Info { roleId = 2, name = "Other", score = 40, rank = 2 },
                new UEGSS2CPlayerTransformInstResult.Player_Transform_Result_Player_Info { roleId = host, name = "Me", score = 90, kill_player_num = 3, rank = 1 },
            },
        };
        Assert.Equal(0, Receive(result));
        UEPlayerTransformMan.PlayerScoreInfo mine = man.GetHostScoreInfo();
        Assert.Equal(1, mine.rank);
        Assert.Equal(90, mine.score);
        Assert.Equal(2, man.GetAllCurrentPlayerInfos().Count);
        DlgBattleResult shown = UEGlobal.GetUIMan().GetDialog<DlgBattleResult>();
        Assert.True(shown.IsShow());
        Assert.Equal("Me", shown.MemberView.GetCell(0).GetComponent<DlgBattleResultCell>()._name.text);

        // The server starts a QTE: the host waits in it and its buttons show.
        Assert.False(UEGlobal.GetHostPlayer().InQTEState);
        Receive(new UEGSS2CPlayerQTENotify());
        Assert.True(UEGlobal.GetHostPlayer().InQTEState);
        Assert.True(UEGlobal.GetUIMan().GetDialog<DlgQTE>().IsShow());
    }

    // ---- map, auto move and quick goto ----

    [Fact]
    public void WalkToAPointThenQuickGotoAsksTheServer()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        int map = UEGlobal.GetCurWorld().InstanceID;
        Assert.False(host.IsAutoMoving());

        // Nothing to go to (a map the game does not know): no move.
        Assert.False(host.NavToPos(new Vector3(5, 0, 5), 99999));
        Assert.False(host.IsAutoMoving());
        // Quick goto needs a walk under way.
        UEGlobal.GetQuickGoto().QuickGoto(true);
        Assert.Empty(Sent());

        // A point of this map: the host walks there by itself, the instruction waits for the end.
        Vector3 dest = new Vector3(20, 0, 30);
        Assert.True(host.NavToPos(dest, map));
        Assert.True(host.IsAutoMoving());
        Assert.False(host.IsAutoTracing());
        Assert.Equal(dest, host.FSM.AfterMoveInstr.targetPos);

        // With the shipped travel item in the bag the main screen shows the quick goto button, which
        // takes the host there at once: the request names the place, and the server's answer puts
        // the host there.
        DlgQuickGoto quick = UEGlobal.GetUIMan().GetDialog<DlgQuickGoto>();
        Assert.True(RunUntil(() => !quick.QuickGotoBtn.IsShow(), 30), Log());
        FeedPack(IVTR_TYPE.IVTR_NORMAL_PACK, 32, new[] { 0, (int)UEDataUtil.GetSpecialIDConfig().quick_goto_item_id, 0, 2, 0 });
        Assert.True(RunUntil(() => quick.QuickGotoBtn.IsShow(), 30), Log());
        quick.QuickGotoBtn.SimulateClick();
        UEGSC2SQuickGoto go = Assert.IsType<UEGSC2SQuickGoto>(Assert.Single(Sent()));
        Assert.True(go.use_item);
        Assert.Equal(-1, go.instance_id);
        Assert.Equal(dest, go.pos);
        Assert.Equal(0, Feed(new UEGSS2CNotifyHostPos { pos = dest, inst_id = map }));
        Assert.Equal(dest, host.GetPos());
    }

    // ---- adventure and achievements ----

    [Fact]
    public void AchievementAwardIsAskedForOnceItWaits()
    {
        // The server's list: achievement 300 done with its award waiting.
        UEGSS2CTaskList list = new UEGSS2CTaskList();
        list._achievementList.Add(300);
        Receive(list);
        UEHostTask host = UEGlobal.GetHostTaskMan();
        Assert.True(host.CanGetTaskAward(300));
        Assert.False(host.CanGetTaskAward(301));

        // The achievement tab of the adventure window opens it (the tab cells are laid out in the
        // prefab, so the tab's open is made here as its select callback makes it).
        DlgAdventureAchieve achieve = UEGlobal.GetUIMan().OpenDialog<DlgAdventureAchieve>(false);
        EngineLoop.RunFrame(kFrame);
        Assert.True(achieve.IsShow());
        // one main category, whose first sub-category shows; picking the category lists its
        // sub-categories, and the second shows its achievement
        Assert.Equal(1, achieve._categoryView.GetCellCount());
        Assert.Equal("300", achieve._contentView.GetCell(0).GetComponent<DlgAchievementContentCell>()._achievementName.text);
        achieve._categoryView.SelectCell(0);
        DlgAchievementCell category = achieve._categoryView.GetCell(0).GetComponent<DlgAchievementCell>();
        Assert.Equal(2, category._subCategoryGridView.GetCellCount());
        category._subCategoryGridView.SelectCell(1);
        Assert.Equal("301", achieve._contentView.GetCell(0).GetComponent<DlgAchievementContentCell>()._achievementName.text);

        // Only the waiting award is asked for.
        achieve.GetAward(301);
        Assert.Empty(Sent());
        achieve.GetAward(300);
        UEGSC2STaskNotify ask = Assert.IsType<UEGSC2STaskNotify>(Assert.Single(Sent()));
        Assert.Equal((byte)UETaskDef.SCTaskOperation.enumTOGetAward, ask.notify_type);
        Assert.Equal(300u, ask.task_id);

        // The server gave it: it waits no more.
        UEGSS2CTaskVARData given = new UEGSS2CTaskVARData();
        given.taskBase = new UEGSS2CTaskVARData.TaskBaseInfo { id = 300, reason = (byte)UETaskDef.ServerNotification.TASK_SVR_NOTIFY_COMPLETE_AWARD };
        Receive(given);
        Assert.False(host.CanGetTaskAward(300));
    }

    // ---- dungeons: entering a single dungeon ----

    [Fact]
    public void DungeonIsEnteredWithinItsLevelAndDailyCount()
    {
        LoadInstance(3101, UEDungeon.DUNGEON_TYPE.SINGLE, 10, 2);
        // The dungeon list's row, as its cell prefab shows it.
        GameObject prefab = UEUITools.GetPrefab(UIManager.DIALOG_PREFAB_PATH + "DlgDungeonCell");
        DlgDungeonCell cell = ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<DlgDungeonCell>();
        cell.Init(0, new UIDataDungeon { name = "Cave", sp_id = 3101 });
        Assert.Equal("Cave", cell._name.text);
        Assert.True(cell.NormalEnterBtn.IsShow());
        Assert.False(cell.NormalTeamEnterBtn.IsShow());

        // Below the dungeon's level: refused.
        UEGlobal.GetHostPlayer().Level = 9;
        cell.NormalEnterBtn.SimulateClick();
        Assert.Empty(Sent());

        // At its level: the enter request names the dungeon.
        UEGlobal.GetHostPlayer().Level = 10;
        cell.NormalEnterBtn.SimulateClick();
        Assert.Equal(3101, Assert.IsType<UEGSC2SCreateInstance>(Assert.Single(Sent())).instance_id);

        // Both runs of the day used (the server's counts): refused.
        Sent().Clear();
        UEGSS2CPlayerInstanceTimesData times = new UEGSS2CPlayerInstanceTimesData
        {
            count1 = 1,
            InstTimes = new[] { new UEGSS2CPlayerInstanceTimesData.InstTimesInfo { instance_tid = 3101, daily_times = 2 } },
            count2 = 0,
            ResetTimes = new UEGSS2CPlayerInstanceTimesData.ResetTimesInfo[0],
        };
        Receive(times);
        cell.NormalEnterBtn.SimulateClick();
        Assert.Empty(Sent());
        UnityEngine.Object.Destroy(cell.gameObject);
    }
}
