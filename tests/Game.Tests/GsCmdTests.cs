using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GNET;
using GNET.Common;
using UnityEngine;
using Xunit;

// Game commands both ways and the jobs that run on them (VIP/charge/Midas, spread/server
// level/rankings, robot, GM console), in the world entered as the program enters it.
public class GsCmdTests : TestGame
{
    readonly ulong mFuncMask = UEFunctionSwtich.Get().FuncMask;
    TcpListener mListener;
    Socket mSocket;

    public override void Dispose()
    {
        UEFunctionSwtich.Get().FuncMask = mFuncMask;
        base.Dispose();
        if (mSocket != null)
        {
            mSocket.Close();
            mListener.Stop();
        }
    }

    // The session's link to a socket of the test's, taken to the game state as the login leaves it.
    void Link()
    {
        mListener = new TcpListener(IPAddress.Loopback, 0);
        mListener.Start();
        GLinkClient link = UEGlobal.GetSession().NetManager;
        Assert.True(link.Connect("127.0.0.1", (ushort)((IPEndPoint)mListener.LocalEndpoint).Port));
        mSocket = mListener.AcceptSocket();
        for (int i = 0; i < 100 && link.session == null; i++) Thread.Sleep(20);
        link.ChangeState(link.session, StateDef.State_DataExchgClient);
        Assert.True(UEGlobal.GetSession().IsSessionGameState());
    }

    // The next frame the client sent, read as the server reads it: type and size (compact), then
    // the body.
    Octets mGot = new Octets();
    OctetsStream SentFrame(out int type)
    {
        byte[] buf = new byte[4096];
        mSocket.ReceiveTimeout = 5000;
        while (true)
        {
            OctetsStream os = OctetsStream.wrap(mGot);
            try
            {
                type = (int)os.uncompact_uint32();
                int size = (int)os.uncompact_uint32();
                if (os.remain() >= size)
                {
                    OctetsStream body = new OctetsStream(new Octets(mGot.buffer, os.position(), size));
                    mGot.erase(0, os.position() + size);
                    return body;
                }
            }
            catch (GNET.Common.Util.MarshalException)
            {
                // not all there yet
            }
            int n = mSocket.Receive(buf);
            Assert.True(n > 0, "link closed");
            mGot.insert(mGot.size(), buf, 0, n);
        }
    }

    // The game command of the next LineData the client sent.
    OctetsStreamLE SentCmd()
    {
        int type;
        OctetsStream body = SentFrame(out type);
        Assert.Equal(LineData.PROTOCOL_TYPE, type);
        LineData data = new LineData();
        data.unmarshal(body);
        Assert.True(body.eos());
        data.command_data.position(0);
        return data.command_data;
    }

    // The server's function switches: the given functions on.
    static void SwitchOn(params UEFunctionSwtich.FUNC_TYPE[] funcs)
    {
        FunctionSwitchNotify notify = new FunctionSwitchNotify();
        foreach (UEFunctionSwtich.FUNC_TYPE f in funcs) notify.func_mask |= 1L << (int)f;
        Reply(notify);
    }

    [Fact]
    public void ServerCommandIsReadBackAndDispatched()
    {
        UEGSS2CPlayerDied sent = new UEGSS2CPlayerDied { idPlayer = 0x1234567890L, idKiller = 42 };
        UEGSS2CPlayerDied got = Assert.IsType<UEGSS2CPlayerDied>(Receive(sent.Marshal()));
        Assert.Equal(sent.idCmd, got.idCmd);
        Assert.Equal(sent.idPlayer, got.idPlayer);
        Assert.Equal(sent.idKiller, got.idKiller);

        // The host's money goes through the protocol handler to its first-commit handler, which
        // sets the host's treasure.
        StartToWorld();
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        Assert.NotEqual(5000L, treasure.Money);
        Assert.Equal(0, Feed(new UEGSS2CGetHostMoney { amount = 5000, capacity = 90000 }.Marshal()));
        Assert.Equal(5000L, treasure.Money);
        Assert.Equal(90000L, treasure.MoneyCapacity);
    }

    [Fact]
    public void UnknownAndTruncatedCommandsAreDropped()
    {
        StartToWorld();
        // An unknown code builds no command: the protocol handler drops it (1) and nothing changes.
        OctetsStreamLE unknown = new OctetsStreamLE();
        unknown.marshal((ushort)999);
        unknown.marshal(5000L);
        Assert.Null(Receive(unknown));
        Assert.Equal(1, Feed(unknown));

        // A command cut short throws while reading; the handler catches it and drops it.
        OctetsStreamLE cut = new OctetsStreamLE();
        cut.marshal((ushort)126);
        cut.marshal(5000L);
        long before = UEGlobal.GetHostTreasure().Money;
        Assert.Equal(1, Feed(cut));
        Assert.Equal(before, UEGlobal.GetHostTreasure().Money);
    }

    [Fact]
    public void VipInfoShowsOnTheVipPageOnceTheServerSwitchesItOn()
    {
        StartToWorld();
        Assert.Equal(0, Feed(new UEGSS2CVIPInfo { viplevel = 3, cash_add = 100, vip_gift_received = 1 }.Marshal()));
        Assert.Equal(3, UEGlobal.GetVipInfo().VipLevel);

        // the charge hub, opened as the host panel's VIP button opens it, shows its VIP tab once
        // the server switches VIP on
        DlgChargeMain hub = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>();
        Assert.False(hub.GetCell(DlgChargeMain.ChargeTab.VIP).IsShow());
        hub.Close();
        SwitchOn(UEFunctionSwtich.FUNC_TYPE.FUNC_OPEN_VIP);
        hub = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>();
        Assert.True(hub.GetCell(DlgChargeMain.ChargeTab.VIP).IsShow());

        // its VIP page: a VIP (level above 0) sees the progress page, not the no-VIP one
        hub.ClickTab(DlgChargeMain.ChargeTab.VIP);
        DlgChargeVIP vip = UEGlobal.GetUIMan().GetDialog<DlgChargeVIP>();
        Assert.True(vip.IsShow());
        Assert.True(vip.RootObj.activeSelf);
        Assert.False(vip.RootObj0.activeSelf);
    }

    [Fact]
    public void MidasExchangeIsAskedAndItsReplyPaysGold()
    {
        StartToWorld();
        Link();
        Feed(new UEGSS2CGetHostMoney { amount = 5000, capacity = 90000 }.Marshal());
        // the exchange button's request (DlgMidas.DoGetMoney)
        UEC2SCmd.CmdMidasGetMoney();
        Assert.Equal((ushort)62, SentCmd().unmarshal_ushort());

        // its reply: the gold got is added to the host's money; the page shows the shipped
        // config's cost and the day's one use spent
        DlgMidas page = UEGlobal.GetUIMan().OpenDialog<DlgMidas>(false);
        Assert.Equal(0, Feed(new UEGSS2CMidasGetMoney { get_money = 1200, use_cash = 10, times_today = 1 }.Marshal()));
        Assert.Equal(6200L, UEGlobal.GetHostTreasure().Money);
        Assert.Equal("10", page.DiamondLabel.text);
        Assert.False(page.GetMoneyBtn.IsEnable());
    }

    // Replies coming faster than the gold coins land: every pooled coin is busy, and the drop
    // waits a frame at a time for coins to free up.
    [Fact]
    public void MidasRepliesFasterThanTheCoinsLandAllPay()
    {
        StartToWorld();
        Link();
        Feed(new UEGSS2CGetHostMoney { amount = 5000, capacity = 9000000 }.Marshal());
        UEGlobal.GetUIMan().OpenDialog<DlgMidas>(false);
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(0, Feed(new UEGSS2CMidasGetMoney { get_money = 100000, use_cash = 10, times_today = 1 }.Marshal()));
        }
        Assert.Equal(505000L, UEGlobal.GetHostTreasure().Money);
    }

    [Fact]
    public void SpreadCodeIsBoundAndTheLeaderShows()
    {
        StartToWorld();
        Link();
        SwitchOn(UEFunctionSwtich.FUNC_TYPE.FUNC_OPEN_SPREAD);
        // the charge hub asks for the spread info as it opens, then its spread tab shows the pages
        DlgChargeMain hub = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>();
        int type;
        SentFrame(out type);
        Assert.Equal(GetSpreadInfo.PROTOCOL_TYPE, type);
        hub.ClickTab(DlgChargeMain.ChargeTab.GENERALIZE);
        DlgGeneralizeMain main = UEGlobal.GetUIMan().GetDialog<DlgGeneralizeMain>();
        Assert.True(main.IsShow());
        // its bind tab
        main.TabView.GetCell(1).SimulateClick();
        DlgGeneralizeBind bind = UEGlobal.GetUIMan().GetDialog<DlgGeneralizeBind>();
        Assert.True(bind.IsShow());
        Assert.True(bind.BindRoot.activeSelf);

        // the typed code goes out zero-ended
        bind.CodeInput.value = "AB12";
        bind.BindBtn.SimulateClick();
        OctetsStreamLE cmd = SentCmd();
        Assert.Equal((ushort)84, cmd.unmarshal_ushort());
        Assert.Equal(5, cmd.unmarshal_int());
        Assert.Equal((byte)'A', cmd.unmarshal_byte());

        // the other tab, open before the reply, lists no one yet
        DlgGeneralize followers = UEGlobal.GetUIMan().OpenDialog<DlgGeneralize>(false);
        Assert.True(followers.NoFollowerLabel.gameObject.activeSelf);

        // the reply for a host who has bound no one (an empty leader slot) keeps the input
        GetSpreadInfo_Re none = new GetSpreadInfo_Re();
        none.unmarshal(new GetSpreadInfo_Re().marshal(new OctetsStream()));
        Assert.Equal(0, Reply(none));
        Assert.True(bind.BindRoot.activeSelf);
        Assert.False(bind.LeaderCell.gameObject.activeSelf);

        // the spread info reply names the leader: the page shows the leader instead of the input
        GetSpreadInfo_Re re = new GetSpreadInfo_Re();
        re.info.leader = new GNET.Rpcdata.SpreadMember { roleid = 77, name = new Octets("Lead") };
        re.info.followers.Add(new GNET.Rpcdata.SpreadMember { roleid = 78, name = new Octets("One") });
        re.info.followers.Add(new GNET.Rpcdata.SpreadMember { roleid = 79, name = new Octets("Two") });
        re.online_members.Add(79);
        Assert.Equal(0, Reply(re));
        Assert.Equal(77L, UEGlobal.GetSpreadInfo().GetSpreadLeader().roleid);
        Assert.False(bind.BindRoot.activeSelf);
        Assert.True(bind.LeaderCell.gameObject.activeSelf);

        // and the other tab lists the two players who bound the host's code
        Assert.Equal(2, followers.ScrollView.GetCellCount());
        Assert.Equal("One", ((DlgGeneralizeCell)followers.ScrollView.GetCell(0)).PlayerNameLabel.text);
        Assert.False(followers.NoFollowerLabel.gameObject.activeSelf);
    }

    [Fact]
    public void ServerLevelChangeIsKeptAndAnnounced()
    {
        StartToWorld();
        Assert.Equal(0, Feed(new UEGSS2CServerStageChange { new_server_stage = 2, online_change = 1, exp_enhance_ratio = 150 }.Marshal()));
        Assert.Equal(2, UEGlobal.GetHostPlayer().ServerStage);
        Frames(5);
        // the tip banner names the new level (stage 2 reads SERVER_LEVEL3)
        DlgPanel banner = UEGlobal.GetUIMan().GetDialog("DlgServerLevelUp");
        Assert.NotNull(banner);
        Assert.Contains(banner.GetComponentsInChildren<UILabel>(true), l => l.text == UEGlobal.GetString("SERVER_LEVEL3"));
    }

    [Fact]
    public void RobotStartedStopsFromTheMainScreen()
    {
        StartToWorld();
        DlgMain main = UEGlobal.GetUIMan().GetDialog<DlgMain>();
        UERobot robot = UEGlobal.GetRobot();
        // started (as a paid revive starts it), the main screen's button stops it with no checks
        robot.SetRun(true, UERobot.RobotSourceType.SOURCE_MANNUAL);
        Assert.True(robot.IsRunning());
        Assert.Equal("main_hangup_btn_down", main._robotSprite.spriteName);
        main._robotBtn.SimulateClick();
        Assert.False(robot.IsRunning());
        Assert.Equal("main_hangup_btn_up", main._robotSprite.spriteName);

        // offline auto-play refused by the server: the host stays in the world
        Assert.Equal(0, Feed(new UEGSS2COfflineRobot { retcode = 5 }.Marshal()));
        Assert.Equal(UEMainFrame.CLIENT_STATE.GAMEGAME, UEMainFrame.Get().ClientState);
        Assert.NotNull(UEGlobal.GetHostPlayer());
    }

    [Fact]
    public void ConsoleLineIsParsedAndSentAsDebugCommand()
    {
        StartToWorld();
        Link();
        DlgConsole console = UEGlobal.GetUIMan().OpenDialog<DlgConsole>(false);
        console.InputBox.value = "gm 12 3 -4";
        console.InputBox.Submit();
        OctetsStreamLE cmd = SentCmd();
        Assert.Equal((ushort)10, cmd.unmarshal_ushort());
        Assert.Equal((ushort)12, cmd.unmarshal_ushort());
        Assert.Equal(2, cmd.unmarshal_int());
        Assert.Equal(3, cmd.unmarshal_int());
        Assert.Equal(-4, cmd.unmarshal_int());

        // an unknown name or a word for a number sends nothing
        Assert.False(UEDebugCmd.Get().Execute("nosuch 1"));
        Assert.False(UEDebugCmd.Get().Execute("gm x"));
        Assert.Equal(0, mSocket.Available);
    }

    [Fact]
    public void RankingsOpenAndAPageListsTheServersReply()
    {
        StartToWorld();
        Link();
        SwitchOn(UEFunctionSwtich.FUNC_TYPE.FUNC_GRAB_RANKLIST);
        // the main menu's rankings button opens the window on its lists
        UEGlobal.GetUIMan().OpenDialog<DlgRanksMain>(false);
        Assert.True(UEGlobal.GetUIMan().GetDialog<DlgRanksList>().IsShow());

        // a tap on the player category's first entry (fight points) shows its page, which asks
        // for its first page
        DlgRanksMainCell players = (DlgRanksMainCell)UEGlobal.GetUIMan().GetDialog<DlgRanksList>().ScrollView.GetCell(0);
        UICamera.Notify(players.SubScrollView.GetCell(0).gameObject, "OnClick", null);
        DlgRankPlayerFightPoint page = Shown<DlgRankPlayerFightPoint>();
        Assert.NotNull(page);
        int type;
        OctetsStream body = SentFrame(out type);
        Assert.Equal(GetIntimeTop.PROTOCOL_TYPE, type);
        GetIntimeTop req = new GetIntimeTop();
        req.unmarshal(body);
        Assert.Equal((int)PLAYER_RANK_TYPE.RANK_PLAYER, req.tid);
        Assert.Equal(0, req.pageid);

        // the reply lists three players, the host fifth
        GetIntimeTop_Re re = new GetIntimeTop_Re();
        re.tid = (int)RANK_LIST_ID.RANKLIST_PLAYERFIGHTPOINTTOP;
        re.maxsize = 3;
        re.selfrank = 5;
        for (int i = 0; i < 3; i++) re.items.Add(new GNET.Rpcdata.TopItem { id = i + 1, name = new Octets("P" + i), value = 100 - i });
        Assert.Equal(0, Reply(re));
        Assert.Equal("5", page._hostRank.text);
        Assert.Equal(3, page._scrollView.GetCellCount());
        DlgRankCell first = page._scrollView.GetCell(0).GetComponent<DlgRankCell>();
        Assert.Equal("P0", first.nameLabel.text);
        Assert.Equal("100", first.valueLabel.text);
    }

    [Fact]
    public void ChargePageListsTheShopAndABuyIsAnsweredNotPaid()
    {
        // the server stand-in opens every function on entering
        EnterWorld("buyer");
        DlgChargeMain hub = UEGlobal.GetUIMan().OpenDialog<DlgChargeMain>();
        Assert.True(hub.GetCell(DlgChargeMain.ChargeTab.VIP).IsShow());
        Assert.True(hub.GetCell(DlgChargeMain.ChargeTab.CHARGE).IsShow());
        // the VIP page of a role with no VIP level opens on its first level
        hub.ClickTab(DlgChargeMain.ChargeTab.VIP);
        Assert.NotNull(Shown<DlgChargeVIP>());
        hub.ClickTab(DlgChargeMain.ChargeTab.CHARGE);
        DlgCharge shop = Shown<DlgCharge>();
        Assert.Equal(3, shop._gridView.GetCellCount());
        Assert.Equal("charge_300", ((DlgChargeCell)shop._gridView.GetCell(1))._itemData.itemID);

        List<string> log = new List<string>();
        Application.LogCallback keep = (text, trace, type) => log.Add(text);
        string account = Environment.GetEnvironmentVariable("SDK_ACCOUNT");
        bool noSdk = UEPlatform.Platform.ForceNoSDK;
        Application.logMessageReceived += keep;
        try
        {
            // the platform SDK set up and signed in, as the login screen does with the channel SDK
            Environment.SetEnvironmentVariable("SDK_ACCOUNT", "buyer");
            UEPlatform.Platform.ForceNoSDK = false;
            SDKMan sdk = SDKMan.GetInstance();
            sdk.InitSDK();
            Frames(3);
            sdk.Login();
            Frames(3);

            // a tap on the first shop cell buys it: the billing answers not paid
            UICamera.Notify(shop._gridView.GetCell(0).gameObject, "OnClick", null);
            Frames(3);
            Assert.Contains(log, l => l.StartsWith("PayFailCallBack----not paid"));
            Assert.DoesNotContain(log, l => l.StartsWith("PaySuccessCallBack"));
            Assert.Equal(GameServer.LinkServer.START_CASH, UEGlobal.GetHostTreasure().Cash);
        }
        finally
        {
            Application.logMessageReceived -= keep;
            // signed out again
            SDKMan.GetInstance().Reset();
            Environment.SetEnvironmentVariable("SDK_ACCOUNT", account);
            UEPlatform.Platform.ForceNoSDK = noSdk;
        }
    }
}
