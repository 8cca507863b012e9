using GNET;
using GNET.Common;
using UnityEngine;
using Xunit;

// The host walking by itself: an auto move to a place, a trace to an object, and the robot's
// walk back to its work place, through the host's state machine as the game ticks it.
public class MoveTests : TestGame
{
    readonly UEHostPlayer mHost;

    public MoveTests()
    {
        StartToWorld();
        mHost = UEGlobal.GetHostPlayer();
        // the run speed the server tells on entering the world (metres a second)
        Assert.Equal(0, Feed(new UEGSS2CUpdateSelfSpeed { speed = 5 }));
    }

    [Fact]
    public void AutoMoveTakesTheHostToItsGoalAndEnds()
    {
        Vector3 dest = mHost.GetPos() + new Vector3(6f, 0f, 8f);
        Assert.True(mHost.NavToPos(dest, UEGlobal.GetCurWorld().InstanceID));
        Assert.Equal(STATE_ID.STATE_AUTOMOVE, mHost.FSM.curState.idState);
        Assert.True(mHost.IsAutoMoving());

        // 10 m at 5 m/s: two seconds of frames
        Frames(30);
        Assert.True(mHost.IsAutoMoving());
        Assert.True(RunUntil(() => !mHost.IsAutoMoving(), 60));
        Assert.Equal(dest, mHost.GetPos());
        Assert.Equal(STATE_ID.STATE_STAND, mHost.FSM.curState.idState);
        Assert.Equal(0, UEGlobal.GetAutoMoveAgent().GetGoalNodeNum());
        Assert.Null(mHost.FSM.AfterMoveInstr);
    }

    [Fact]
    public void MapTransferPointClickWalksTheHostThere()
    {
        // the shipped instance 1 has one transfer point, at 20,0,30
        DlgMap map = UEGlobal.GetUIMan().OpenDialog<DlgMap>(false);
        GameObject point = map._mapChild.transform.Find("TransPoint0").gameObject;
        Assert.True(point.activeSelf);
        UICamera.Notify(point, "OnClick", null);
        Assert.True(mHost.IsAutoMoving());
        Assert.True(mHost.FSM.AfterMoveInstr.isClickMap);
        Assert.True(RunUntil(() => !mHost.IsAutoMoving(), 300));
        Assert.Equal(new Vector3(20f, 0f, 30f), mHost.GetPos());

        // the enemies the server lists show by name
        GetEnemyList_Re enemies = new GetEnemyList_Re();
        enemies.value.Add(new GNET.Rpcdata.EnemyInfo { roleid = 9, name = Octets.wrap("Foe", "UNICODE") });
        Assert.Equal(0, Reply(enemies));
        Assert.Equal("Foe", map._enemyList.GetCell(0).GetComponent<UILabel>().text);

        // the zones' holder leagues, with no league war time known: no war win is told
        GetAllMapOwnerLeague_Re owners = new GetAllMapOwnerLeague_Re();
        owners.owner_infos.Add(new GNET.Rpcdata.MapOwnerLeague { map_tid = 1, league_name = Octets.wrap("Lions", "UNICODE") });
        Assert.Equal(0, Reply(owners));
        Assert.Empty(UEGlobal.GetChatMan().GetChannelMsgs(UENetDef.ChatChannel.WORLD));

        // a click on the world map's zone asks, then the yes transports the host there
        UICamera.Notify(map._sceneInstances[0].gameObject, "OnClick", null);
        UIManager.Instance.GetDialog<DlgMsgBox>()._okButton.SimulateClick();
        Assert.Contains(Sent(), c => c is UEGSC2STransport && ((UEGSC2STransport)c).scene_id == 1);
    }

    [Fact]
    public void TraceWalksToTheObjectAndStopsWhenItIsGone()
    {
        long nid = UENetDef.OBJPREFLAG_NPC | 31;
        Vector3 at = mHost.GetPos() + new Vector3(8f, 0f, 0f);
        Assert.Equal(0, Feed(new UEGSS2CNPCEnterSlice { info = new UEGSS2CNPCEnterWorld.INFO { nid = nid, tid = 1, hp = 50, maxHp = 50, pos = at } }));
        UEHostInstr talk = new UEHostInstr(UEHostInstr.INSTR_TYPE.INSTR_TALK);
        talk.SetTalkParam(nid);
        mHost.FSM.AfterMoveInstr = talk;
        Assert.Equal(EVENT_RET.PROCESSED, mHost.FSM.OnEvent(EVENT_ID.EVENT_HP_TRACE));
        Assert.True(mHost.IsAutoTracing());
        Assert.True(RunUntil(() => !mHost.IsAutoMoving(), 90));
        // it stops within touch of the NPC
        UEObject npc = UEGlobal.GetObject(nid);
        float dist = Vector3.Distance(mHost.GetPos(), at);
        Assert.True(dist > 0f && dist <= mHost.TouchRadius + npc.TouchRadius, dist.ToString());

        // a trace whose object leaves the world ends where the host is
        mHost.FSM.AfterMoveInstr = talk;
        mHost.SetPos(at + new Vector3(0f, 0f, 20f));
        mHost.FSM.OnEvent(EVENT_ID.EVENT_HP_TRACE);
        Frames(3);
        Assert.Equal(0, Feed(new UEGSS2CObjectLeaveWorld { id = nid }));
        Frames(2);
        Assert.False(mHost.IsAutoMoving());
        Assert.Equal(STATE_ID.STATE_STAND, mHost.FSM.curState.idState);
    }

    [Fact]
    public void RobotWalksBackToItsWorkPlaceThenWorksAgain()
    {
        UERobot robot = UEGlobal.GetRobot();
        Vector3 work = mHost.GetPos();
        robot.SetRun(true);
        Assert.Equal(work, robot.GetWorkPos());

        // carried out of its fight range (30), with no enemy around: it walks back
        mHost.SetPos(work + new Vector3(40f, 0f, 0f));
        Assert.True(RunUntil(() => mHost.IsAutoMoving(), 30));
        Assert.Equal(UERobot.WorkState.WORK_STATE_WAYBACK, robot.GetWorkState());
        Assert.True(RunUntil(() => !mHost.IsAutoMoving(), 300));
        Assert.Equal(work, mHost.GetPos());
        Assert.True(RunUntil(() => robot.GetWorkState() == UERobot.WorkState.WORK_STATE_NORMAL, 30));
        Assert.True(robot.IsRunning());
    }

    [Fact]
    public void ServerPathMoveHoldsTheHostUntilItsSegmentEnds()
    {
        long id = UEGlobal.GetHostPlayerID();
        Assert.Equal(0, Feed(new UEGSS2CPlayerPathmoveStart { pid = id, path_tid = 4, path_segment = 0 }));
        Assert.Equal(STATE_ID.STATE_PATHMOVE, mHost.FSM.curState.idState);
        Assert.True(mHost.IsPathMoving());
        // no walking of its own meanwhile
        Assert.False(mHost.NavToPos(mHost.GetPos() + new Vector3(5f, 0f, 0f), UEGlobal.GetCurWorld().InstanceID));

        Assert.Equal(0, Feed(new UEGSS2CPlayerPathmoveCorrect { pid = id, path_tid = 4, path_segment = 1, time_acc = 300 }));
        Assert.Equal(1, mHost.FSM.GetCurStateAs_PathMove().PathSegment);
        Assert.Equal(0, Feed(new UEGSS2CPlayerPathmoveSegmentEnd { pid = id, path_tid = 4, path_segment = 1 }));
        Assert.Equal(STATE_ID.STATE_STAND, mHost.FSM.curState.idState);
        Assert.False(mHost.IsPathMoving());
    }

    [Fact]
    public void GatheredMineFadesOutThenGoes()
    {
        Assert.True(UEGlobal.GetDataMan().Load(Templates(new MINE_CONFIG { id = 700, name = "ore", mine_action = "dig" })));
        long mid = UENetDef.OBJPREFLAG_MATTER | 12;
        Assert.Equal(0, Feed(new UEGSS2CMatterEnterWorld { info = new InfoMatter { mid = mid, tid = 700, type = 0, pos = mHost.GetPos() } }));
        UEMatterMine mine = (UEMatterMine)UEGlobal.GetMatterMan().GetMatter(mid);
        Assert.True(mine.CanTouch());
        Assert.Equal((uint)GATHER_CHECK._GC_SUCCESS, mine.GatherCheck(false));

        // the server takes it from the world: it plays its action and fades for a second
        Assert.Equal(0, Feed(new UEGSS2CObjectDisappear { id = mid }));
        Assert.Equal("dig", mine.CurAction);
        Assert.NotEqual((uint)GATHER_CHECK._GC_SUCCESS, mine.GatherCheck(false));
        Frames(15);
        Assert.NotNull(UEGlobal.GetMatterMan().GetMatter(mid));
        Assert.True(RunUntil(() => UEGlobal.GetMatterMan().GetMatter(mid) == null, 30));
    }
}
