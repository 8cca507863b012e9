using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The sign-ups of the activity list, the PvP window and the dungeon list with the shipped rows
// (ActivityInfo, Dungeon, instance configs), and the QTE: the game logs in to a server stand-in of
// its own and enters the world; what the client sends is what the server logs.
public class PvpTests : TestGame
{
    public PvpTests()
    {
        EnterWorld("pvp");
    }

    // The server saw the game command / protocol.
    bool Sent(string what)
    {
        return RunUntil(() => mLog.Any(l => l.StartsWith(what + " ")), 100);
    }

    int Count(string what)
    {
        return mLog.Count(l => l.StartsWith(what + " "));
    }

    static void Click(DlgButton btn)
    {
        Assert.NotNull(btn);
        btn.SimulateClick();
        Frames(2);
    }

    // A sign-up asks to be confirmed while the ping is not good (none measured yet).
    static void Confirm()
    {
        DlgMsgBox box = Shown<DlgMsgBox>();
        if (box != null)
        {
            Click(box._okButton);
        }
    }

    // The activity list's cell that shows an activity of that kind.
    static void ClickActivity<T>(ACTIVITY_TYPE type) where T : DlgActivityBase
    {
        DlgActivityCell cell = Shown<T>().GetActivityCellByOpenType(type);
        Assert.NotNull(cell);
        Click(cell);
    }

    [Fact]
    public void ActivityListOpensEachSignUpAndThePvpTabListsThePvpRows()
    {
        DlgMainMenu menu = UIManager.Instance.OpenDialog<DlgMainMenu>(false);
        Click(menu._activeButton);
        DlgActivity normal = Shown<DlgActivity>();
        Assert.NotNull(normal);
        Assert.Equal(5, normal.ActivityView.GetCellList().Count);

        // player transform: its page signs up through the team platform (protocol 701)
        ClickActivity<DlgActivity>(ACTIVITY_TYPE.ACTIVITY_PLAYERTRANSFORM);
        Click(Shown<DlgPlayerTransform>().Register_Btn);
        Confirm();
        Assert.True(Sent("protocol 701"), Log());
        // its exchange button leads to the exchange
        Click(Shown<DlgPlayerTransform>().ExchangeGoTo_Btn);
        Assert.NotNull(Shown<DlgExchangeMain>());

        // the battle's page signs up with the row's team dungeon
        ClickActivity<DlgActivity>(ACTIVITY_TYPE.ACTIVITY_BATTLE);
        Click(Shown<DlgActivityBattle>().RegisterBtn);
        Assert.True(RunUntil(() => Count("protocol 701") == 2, 100), Log());

        // the chaos maze signs up with its own command
        ClickActivity<DlgActivity>(ACTIVITY_TYPE.ACTIVITY_CHAOSMAZE);
        Click(Shown<DlgChaosMaze>().register_Btn);
        Assert.True(Sent("game command 216"), Log());

        // the PvP tab lists the PvP rows, not the normal ones
        UIManager.Instance.GetDialog<DlgActivityMain>().SelectTab(DlgActivityMain.ActivityTab.PVP);
        Frames(2);
        DlgArenaChoice pvp = Shown<DlgArenaChoice>();
        Assert.Equal(4, pvp.ActivityView.GetCellList().Count);
        Assert.NotNull(pvp.GetActivityCellByOpenType(ACTIVITY_TYPE.CAMP_BATTLE));
        Assert.Null(pvp.GetActivityCellByOpenType(ACTIVITY_TYPE.ACTIVITY_BATTLE));

        // the chaos war signs up once its ticket is held: on the server's reply its page offers Cancel, not Join
        ClickActivity<DlgArenaChoice>(ACTIVITY_TYPE.CHAOS_BATTLE);
        DlgPanel chaos = UIManager.Instance.GetDialog("DlgChaosBattle");
        DlgButton join = chaos.transform.Find("JoinBtn").GetComponent<DlgButton>();
        Click(join);
        Assert.False(RunUntil(() => Count("protocol 701") == 3 || Shown<DlgMsgBox>() != null, 20), Log());
        FeedPack(IVTR_TYPE.IVTR_NORMAL_PACK, 32, new[] { 0, 332701, 0, 1, 0 });
        Click(join);
        Confirm();
        Assert.True(RunUntil(() => Count("protocol 701") == 3, 100), Log());
        Reply(new GNET.PlatformRegister_Re { platform_type = (int)UETeamPlatformBaseMan.PlatformType.CHAORS_WAR_INSTANCE, tid = 7250 });
        Assert.False(join.IsShow());
        Assert.True(chaos.transform.Find("CancelBtn").GetComponent<DlgButton>().IsShow());

        // the time-limit tab shows the activity the client settings name (the shipped row 10)
        UIManager.Instance.GetDialog<DlgActivityMain>().SelectTab(DlgActivityMain.ActivityTab.TIME_LIMIT);
        Frames(2);
        Assert.Equal("10", Shown<DlgActivityTimeLimit>().NameLabel.text);
    }

    [Fact]
    public void PvpWindowLeadsTo3v3TheLadderAndTheCampEachAskingTheServer()
    {
        DlgMainMenu menu = UIManager.Instance.OpenDialog<DlgMainMenu>(false);
        Click(menu.ButtonPVP);
        DlgArenaMain main = Shown<DlgArenaMain>();
        Assert.NotNull(main);

        // the first tab: 3v3, signed up with the arena instance
        Click(Shown<DlgArena3V3>().JoinBtn);
        Confirm();
        Assert.True(Sent("protocol 701"), Log());

        // the ladder: its data asked for on opening, a challenge bought, left on the next tab
        main._gridViewTab.SelectCell((int)DlgArenaMain.ArenaTab.Ladder, true);
        Frames(2);
        Assert.Null(Shown<DlgArena3V3>());
        Assert.True(Sent("game command 112"), Log());
        DlgArenaOffLine ladder = Shown<DlgArenaOffLine>();
        Click(ladder._buyBtn);
        Assert.True(Sent("game command 116"), Log());
        // the server's challengers: the one chosen (rank 7) is challenged
        GNET.GetPvpTopSpec_Re top = new GNET.GetPvpTopSpec_Re { selfrank = 9 };
        top.items.Add(new GNET.Rpcdata.TopItem { id = 5, name = new GNET.Common.Octets(System.Text.Encoding.Unicode.GetBytes("Rival")) });
        top.poslist.Add(7);
        Reply(top);
        ladder._playerList.SelectCell(0);
        Click(ladder._challengeBtn);
        Assert.True(RunUntil(() => base.Sent(114).Count == 1, 100), Log());
        Assert.Equal(new byte[] { 114, 0, 7, 0, 0, 0 }, base.Sent(114)[0]);

        // the camp: the camps' boom asked for, a camp joined, its ranking asked for
        main._gridViewTab.SelectCell((int)DlgArenaMain.ArenaTab.Camp, true);
        Frames(2);
        Assert.True(Sent("game command 115"), Log());
        DlgCampInfo camp = Shown<DlgCampInfo>();
        Assert.True(Sent("protocol 1107"), Log());
        Click(camp._joinABtn);
        Assert.True(Sent("protocol 1103"), Log());
        Click(camp._rankBtn);
        Assert.True(Sent("protocol 1115"), Log());

        // the server's camp list shows each camp's boom
        GNET.GetAllCampInfo_Re re = new GNET.GetAllCampInfo_Re();
        re.camp_boom_infos.Add(new GNET.Rpcdata.CampBoomInfo { camp_id = 2, boom = 70 });
        Reply(re);
        Assert.Equal("70", camp._boomBLabel.text);
    }

    [Fact]
    public void DungeonListEntersTheSingleAndSignsUpTheTeamDungeon()
    {
        DlgMainMenu menu = UIManager.Instance.OpenDialog<DlgMainMenu>(false);
        Click(menu._dungeonButton);
        DlgDungeon dungeon = Shown<DlgDungeon>();
        Click(dungeon.VitalBtn);
        Assert.NotNull(Shown<DlgStrengthPoint>());
        Click(dungeon.HelpBtn);
        Assert.NotNull(Shown<DlgDungeonHelp>());

        DlgDungeonCell cell = dungeon._scrollView.GetCellList()[0].GetComponent<DlgDungeonCell>();
        Click(cell.NormalEnterBtn);
        Assert.True(Sent("game command 40"), Log());
        Click(cell.NormalTeamEnterBtn);
        Assert.True(Sent("protocol 701"), Log());
        // the server's reply marks the tab of the signed-up dungeon
        Assert.DoesNotContain(dungeon._scrollViewTab.GetCellList(), c => c.GetCellComponent<UISprite>(0).gameObject.activeSelf);
        Reply(new GNET.PlatformRegister_Re { platform_type = (int)UETeamPlatformBaseMan.PlatformType.TEAM_INSTANCE, tid = 201 });
        Assert.Contains(dungeon._scrollViewTab.GetCellList(), c => c.GetCellComponent<UISprite>(0).gameObject.activeSelf);

        // in a duel a single dungeon is refused (the host is in a PvP interaction)
        UEGlobal.GetHostPlayer().DuelInfo.DuelState = UEPlayer.DUEL_INFO.DUEL_STATE.STATE_PREPARE;
        Assert.Equal(UEDungeon.DUNGEON_REGISTE_RESULT.OTHER, UEGlobal.GetDungeon().CheckRegister(101, false));
        Assert.Equal(UEDungeon.DUNGEON_REGISTE_RESULT.REGISTE_OK, UEGlobal.GetDungeon().CheckRegister(201, false));
        UEGlobal.GetHostPlayer().DuelInfo.Reset();
        Assert.Equal(UEDungeon.DUNGEON_REGISTE_RESULT.REGISTE_OK, UEGlobal.GetDungeon().CheckRegister(101, false));

        // the server's grade of the single dungeon: its result stays for the shipped count-down (30 s)
        Feed(new UEGSS2CInstanceGrade { inst_id = 101, grade = 3 }.Marshal());
        Frames(30);
        Assert.NotNull(Shown<DlgInstanceResult>());
        // the team dungeon's, graded by its two shipped evaluation entries, shows its time
        Feed(new UEGSS2CInstanceGrade { inst_id = 201, grade = 3, used_time = 120 }.Marshal());
        Assert.Equal("02:00", Shown<DlgInstanceResult>()._timeLabel.text);
        // the victory page, opened with the result, closes with it on leaving
        Assert.NotNull(Shown<DlgDungeonVictory>());
        Click(Shown<DlgInstanceResult>()._leaveBtn);
        Assert.Null(Shown<DlgDungeonVictory>());
    }

    [Fact]
    public void QteEndsOnItsPressOrItsTimeAndTheHostActsAgain()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        Feed(new UEGSS2CPlayerQTENotify().Marshal());
        Frames(2);
        Assert.True(host.InQTEState);
        DlgQTE qte = Shown<DlgQTE>();
        Assert.NotNull(qte);

        // pressed in time: the server hears it and the host is free
        Click(qte._qteBtnObj.GetComponent<DlgQTEBtn>()._btn);
        Assert.False(host.InQTEState);
        Assert.Null(Shown<DlgQTE>());
        Assert.True(Sent("game command 36"), Log());
        Assert.Equal(new byte[] { 36, 0, 1 }, base.Sent(36)[0]);

        // not pressed: it ends when its time is out
        Feed(new UEGSS2CPlayerQTENotify().Marshal());
        Frames(2);
        Assert.True(host.InQTEState);
        Assert.True(RunUntil(() => !host.InQTEState));
        Assert.True(RunUntil(() => base.Sent(36).Count == 2, 100), Log());
        Assert.Equal(new byte[] { 36, 0, 0 }, base.Sent(36)[1]);
    }

    [Fact]
    public void SelectedPlayersPortraitOpensTheTargetMenuWhichAsksForADuel()
    {
        const long cid = 5001;
        long nid = UENetDef.OBJPREFLAG_NPC | 77;
        Feed(new UEGSS2CPlayerEnterWorld { playerInfo = new UEGSS2CPlayerInfo.INFO { cid = cid, level = 12 } }.Marshal());
        Feed(new UEGSS2CNPCEnterSlice { info = new UEGSS2CNPCEnterWorld.INFO { nid = nid, tid = 1, hp = 50, maxHp = 50 } }.Marshal());
        UEHostPlayer host = UEGlobal.GetHostPlayer();

        // an NPC's portrait has no menu
        host.UCSelectTarget(nid);
        Frames(2);
        Click(UEGlobal.GetCurTargetUI()._prof);
        Assert.Null(Shown<DlgTargetMenu>());

        // the player's frame shows on selecting it; its portrait opens the menu, whose duel is asked
        host.UCSelectTarget(cid);
        Frames(2);
        Click(UEGlobal.GetCurTargetUI()._prof);
        Click(Shown<DlgTargetMenu>()._duelBtn);
        Assert.Null(Shown<DlgTargetMenu>());
        Assert.True(RunUntil(() => base.Sent(89).Count == 1, 100), Log());
        Assert.Equal(new byte[] { 89, 0, 0x89, 0x13, 0, 0, 0, 0, 0, 0 }, base.Sent(89)[0]);

        // unselected, the frame goes
        host.UNSelectTarget();
        Frames(2);
        Assert.Null(UEGlobal.GetCurTargetUI());
    }
}
