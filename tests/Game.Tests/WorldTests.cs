/*
 * Each test gets a fresh instance whose world is entered without a link, so server messages are
 * made by marshalling commands and passing the bytes through the same receive path a live session
 * uses. Anything the client sends stays queued in the command cache, which Sent() reads. Each fact
 * feeds events in the order the server would send them and checks the managers, the object's state
 * machine and the host after each step. Every handler result is expected to be 0.
 */
using System.Text;
using BelraVex;
using GNET;
using GNET.Common;
using GNET.Rpcdata;
using UnityEngine;
using Xunit;

// The world after entering it: players and NPCs entering and leaving the host's sight, NPC death,
// the host killed and revived, each fed as the server sends it through the first-commit handlers.
public class WorldTests : TestGame
{
    /// <summary>
    /// The base constructor has already made the data folder and hooked the log, so StartToWorld
    /// can enter world tid 1 directly.
    /// </summary>
    public WorldTests()
    {
        StartToWorld();
        Assert.NotNull(UEGlobal.GetHostPlayer());
    }

    // A game command as the server sends it (LineData -> ProtocolHandler -> UEGSCmdHandler).
    static new int Feed(UEGSCmd cmd)
    {
        // Hides the base Feed(UEGSCmd), which calls UEGSCmdHandler directly; this one goes through
        // LineData and ProtocolHandler, so protocol dispatch is tested too.
        return Feed(cmd.Marshal());
    }

    [Fact]
    public void ElsePlayerEntersWithNameAndPositionThenLeaves()
    {
        const long cid = 5001;
        UEGSS2CPlayerInfo.INFO info = new UEGSS2CPlayerInfo.INFO { cid = cid, level = 12, pos = new Vector3(10f, 0f, -4f) };
        Assert.Equal(0, Feed(new UEGSS2CPlayerEnterWorld { playerInfo = info }));
        UEElsePlayer player = UEGlobal.GetPlayerMan().GetElsePlayer(cid);
        Assert.NotNull(player);
        Assert.Equal(new Vector3(10f, 0f, -4f), player.GetPos());
        Assert.Equal(12, player.Level);

        // the base info the client asked for names it
        ElsePlayerBaseInfo baseInfo = new ElsePlayerBaseInfo { id = cid, level = 12 };
        // Names travel as UTF-16LE bytes inside Octets, which is why Encoding.Unicode is used.
        baseInfo.name = new Octets(Encoding.Unicode.GetBytes("Wanderer"));
        Reply(new GetPlayerBaseInfo_Re { player = baseInfo });
        Assert.Equal("Wanderer", player.Name);
        Assert.True(player.BaseInfoReady);

        // it dies and comes back
        Assert.Equal(0, Feed(new UEGSS2CPlayerDied { idPlayer = cid, idKiller = 1 }));
        Assert.Equal(STATE_ID.STATE_DEAD, player.FSM.curState.idState);
        Assert.Equal(0, Feed(new UEGSS2CPlayerRevive { idPlayer = cid }));
        Assert.Equal(STATE_ID.STATE_STAND, player.FSM.curState.idState);

        // it walks where the server moves it, over the frames of the move's time
        Assert.Equal(0, Feed(new UEGSS2CObjectMove { id = cid, dest = new Vector3(20f, 0f, -4f), time = 300 }));
        // The move has just been fed and the player has not yet arrived; the 30-frame limit gives
        // one second of frames at kFrame. Unity's Vector3 == compares approximately, so the walk's
        // float steps can still match.
        Assert.NotEqual(new Vector3(20f, 0f, -4f), player.GetPos());
        Assert.True(RunUntil(() => player.GetPos() == new Vector3(20f, 0f, -4f), 30));

        Assert.Equal(0, Feed(new UEGSS2CObjectLeaveWorld { id = cid }));
        Assert.Null(UEGlobal.GetPlayerMan().GetElsePlayer(cid));
        Assert.Null(player.ObjTransform);
    }

    [Fact]
    public void NpcEntersDiesAndLeaves()
    {
        // OR-ing in the NPC prefix gives the id the NPC marking the managers look up by.
        long nid = UENetDef.OBJPREFLAG_NPC | 77;
        UEGSS2CNPCEnterWorld.INFO info = new UEGSS2CNPCEnterWorld.INFO { nid = nid, tid = 1, hp = 50, maxHp = 50, pos = new Vector3(3f, 0f, 3f) };
        Assert.Equal(0, Feed(new UEGSS2CNPCEnterSlice { info = info }));
        UENPC npc = UEGlobal.GetNPCMan().GetNPC(nid);
        Assert.NotNull(npc);
        Assert.Equal(new Vector3(3f, 0f, 3f), npc.GetPos());
        Assert.Same(npc, UEGlobal.GetCurWorld().GetObject(nid));

        Assert.Equal(0, Feed(new UEGSS2CNPCDied { idNPC = nid, idKiller = UEGlobal.GetHostPlayerID() }));
        Assert.Equal(0, npc.CurHP);
        Assert.Equal(STATE_ID.STATE_DEAD, npc.FSM.curState.idState);
        // With these arguments the lookup no longer finds a dead NPC.
        Assert.Null(UEGlobal.GetNPCMan().GetNPC(nid, 0, true));
        Assert.False(UEGlobal.GetHostPlayer().IsEnemyNPC(npc));

        Assert.Equal(0, Feed(new UEGSS2CObjectLeaveWorld { id = nid }));
        Assert.Null(UEGlobal.GetNPCMan().GetNPC(nid));
    }

    [Fact]
    public void HostKilledThenRevived()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        // Set beforehand so the death can be shown to clear it.
        host.Fighting = true;
        Assert.False(host.IsDead());
        Assert.True(host.CanDo(UEHostPlayer.CANDO_WORK.AUTOMOVE));

        Assert.Equal(0, Feed(new UEGSS2CHostDied { idKiller = 0, autoRevive = true }));
        Assert.True(host.IsDead());
        Assert.False(host.Fighting);
        Assert.False(host.CanDo(UEHostPlayer.CANDO_WORK.AUTOMOVE));

        Assert.Equal(0, Feed(new UEGSS2CPlayerRevive { idPlayer = UEGlobal.GetHostPlayerID() }));
        Assert.False(host.IsDead());
        Assert.Equal(STATE_ID.STATE_STAND, host.FSM.curState.idState);
    }

    [Fact]
    public void HostEntersFightingStanceAndTheMainScreenPutsItAway()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        // fight = 1 turns on both Fighting and the prepare stance.
        Assert.Equal(0, Feed(new UEGSS2CSelfInfo0 { level = 3, hp = 80, maxHp = 100, fight = 1 }));
        Assert.True(host.Fighting);
        Assert.True(host.PrepareFighting);
        Assert.Equal(80, host.CurHP);

        // healing stops at the maximum
        host.Healed(0, 50);
        // Healing 50 from 80 would reach 130, but it stops at maxHp 100.
        Assert.Equal(100, host.CurHP);

        // the main screen's tab button posts the combat message: the stance ends, once
        DlgMain main = UIManager.Instance.GetDialog<DlgMain>();
        main.TabButtonOnClick();
        Assert.False(host.PrepareFighting);
        // A second leave returns false because the stance already ended.
        Assert.False(host.LeavePrepareFighting());
    }

    [Fact]
    public void MatterDropsAndIsPickedUp()
    {
        // With this type and a money amount, the matter counts as money.
        long mid = UENetDef.OBJPREFLAG_MATTER | 9;
        InfoMatter info = new InfoMatter { mid = mid, tid = 1, type = 16, pos = new Vector3(1f, 0f, 1f), money = 30 };
        Assert.Equal(0, Feed(new UEGSS2CMatterEnterWorld { info = info }));
        UEMatter matter = UEGlobal.GetMatterMan().GetMatter(mid);
        Assert.True(matter.IsMoney());
        Assert.Equal(new Vector3(1f, 0f, 1f), matter.GetPos());

        // the host picks it: it goes from the world on the manager's next tick
        Assert.Equal(0, Feed(new UEGSS2CMatterPickup { mid = mid, cid = UEGlobal.GetHostPlayerID() }));
        // The pickup only marks the matter; removal waits for the manager's tick within these
        // frames.
        Frames(5);
        Assert.Null(UEGlobal.GetMatterMan().GetMatter(mid));
    }

    [Fact]
    public void RobotSelectsTheNearestEnemyAndAnUnlearnedSkillIsNotCast()
    {
        long near = UENetDef.OBJPREFLAG_NPC | 81, far = UENetDef.OBJPREFLAG_NPC | 82;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        Vector3 at = host.GetPos();
        // The test template for id 600 is written ahead of the shipped sections, and the first
        // record of an id wins.
        Assert.True(UEGlobal.GetDataMan().Load(Templates(new ProtoTable.MONSTER_CONFIG { id = 600, name = "wolf" })));
        // The far NPC is fed first, so picking the near one cannot come from entry order.
        Feed(new UEGSS2CNPCEnterSlice { info = new UEGSS2CNPCEnterWorld.INFO { nid = far, tid = 600, hp = 50, maxHp = 50, pos = at + new Vector3(40f, 0f, 0f) } });
        Feed(new UEGSS2CNPCEnterSlice { info = new UEGSS2CNPCEnterWorld.INFO { nid = near, tid = 600, hp = 50, maxHp = 50, pos = at + new Vector3(5f, 0f, 0f) } });
        Assert.True(host.IsEnemyNPC(UEGlobal.GetNPCMan().GetNPC(near)));

        // the robot's open-world fight range (30) leaves the far one out
        long target = host.skillHandeler.AutoSelectTarget();
        Assert.Equal(near, target);
        host.UCSelectTarget(target, false);
        Assert.Equal(near, host.GetSelTarget());
        Assert.False(host.skillHandeler.CanSkillTouchTarget(new UESkill(1, 1), UEGlobal.GetObject(near)));

        // a skill the host has not learned is not cast
        int sent = Sent().Count;
        // With no link, any command the cast sent would be queued in the cache, so an unchanged
        // count shows nothing was sent.
        Assert.False(host.skillHandeler.CastSkill(12345, false, 0, true));
        Assert.Equal(sent, Sent().Count);
    }
}
