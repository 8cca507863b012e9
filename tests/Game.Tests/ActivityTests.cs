using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using GNET;
using GNET.Common;
using Xunit;

// Social and activity jobs (home, marriage, red packets, welfare, lottery, exchange) from the main
// screen: the game logs in to a server stand-in of its own and enters the world; what the client
// sends is what the server receives, and the server's replies go in where the link hands them to
// the session (LineData for game commands).
public class ActivityTests : TestGame
{
    // The server saw the game command / protocol (it logs each one it does not answer).
    bool Sent(string what)
    {
        return RunUntil(() => mLog.Any(l => l.StartsWith(what + " ")), 100);
    }

    // A part of a dialog the tests cannot name (its class is internal), by its field.
    static T Part<T>(DlgPanel dlg, string field)
    {
        return (T)dlg.GetType().GetField(field).GetValue(dlg);
    }

    // A game command from the server, as the link hands it to the session.
    void ServerCommand(Action<OctetsStreamLE> write)
    {
        OctetsStreamLE os = new OctetsStreamLE();
        write(os);
        LineData data = new LineData();
        data.command_data = os;
        ServerProtocol(data);
    }

    void ServerCommand(UEGSCmd cmd)
    {
        LineData data = new LineData();
        data.command_data = cmd.Marshal();
        ServerProtocol(data);
    }

    void ServerProtocol(Protocol p)
    {
        UEGlobal.GetSession().AddNewProtocol(p);
        Frames(3);
    }

    // The notice shows (each stays a while on screen, the next waits).
    bool Noticed(string key)
    {
        string text = UEGlobal.GetString(key);
        return RunUntil(() =>
        {
            DlgTipMan tips = UIManager.Instance.GetDialog<DlgTipMan>();
            return tips != null && tips.IsShow() && tips._tipLabel.text == text;
        }, 400);
    }

    [Fact]
    public void HomeInfoFromTheServerFillsTheHomeLandAndTheHomeTab()
    {
        EnterWorld("socialb");
        // the home tab of the host's page asks for its board, visit settings
        DlgHomeInfo info = UIManager.Instance.OpenDialog<DlgHomeInfo>(false);
        Assert.NotNull(info);
        Assert.True(Sent("protocol 1535"), Log());
        Assert.True(Sent("protocol 1541"), Log());

        // HOUSE_INFOS replaces the houses; HOST_HOME_INFO_SYNC gives the host's own house
        UEGSS2CSyncHouseInfo houses = new UEGSS2CSyncHouseInfo();
        houses.infos = new[] { new UEGSS2CSyncHouseInfo.house_info { statu = 1, owner_name = "Ann", vip_level = 3 }, new UEGSS2CSyncHouseInfo.house_info { owner_name = "" } };
        ServerCommand(houses);
        UEHomeLandMan home = UEGlobal.GetHomelandMan();
        Assert.Equal(2, home.houseInfoList.Count);
        Assert.Equal("Ann", home.GetHouseInfo(0).owner_name);
        ServerCommand(new UEGSS2CHostHomeInfoSync { tid = 77, world_id = 5, house_id = 9, maintainstate = 1, ishavemaid = true });
        Assert.Equal(9, home.GetHostHomeInfo().house_id);
        Assert.True(home.GetHostHomeInfo().ishavemaid);
        Assert.Equal("9", info._houseLabel.text);

        // the board text the server keeps shows on the tab
        HomeAnnouncementQuery_Re board = new HomeAnnouncementQuery_Re();
        board.data = Octets.wrap("welcome", "UNICODE");
        ServerProtocol(board);
        Assert.Equal("welcome", info._boardLabel.text);

        // a tick of a visit box sends the visit settings; the server's answer sets the boxes
        info._visitFriend.SimulateClick();
        Assert.True(Sent("protocol " + HomeAccessUpdate.PROTOCOL_TYPE), Log());
        ServerProtocol(new HomeAccessUpdate_Re { is_team = 1 });
        Assert.True(info._visitTeam.IsChecked());
        Assert.False(info._visitFriend.IsChecked());

        // the maintenance page saves the money typed; the reply shows it on the tab
        info._maintainBtn.SimulateClick();
        DlgHomeMainTenanceDeposit deposit = Shown<DlgHomeMainTenanceDeposit>();
        deposit.MoneyInput.value = "300";
        deposit.SaveBtn.SimulateClick();
        Assert.True(Sent("game command 178"), Log());
        ServerCommand(os => { os.marshal((ushort)314); os.marshal(true); os.marshal(300); });
        Assert.Equal("300", info._maintainMoneyLabel.text);

        // a host with a house may not bid for another
        Assert.False(home.CanHostBidHouse(false));

        // the visit list of the host's home world: a house chosen is asked for
        info._visitBtn.SimulateClick();
        Assert.True(Sent("protocol " + NormalHouseListGet.PROTOCOL_TYPE), Log());
        NormalHouseListGet_Re list = new NormalHouseListGet_Re { world_id = 5 };
        list.house_item_vector.Add(new GNET.Rpcdata.HouseItem { house_id = 4, owner_name = Octets.wrap("Ann", "UNICODE") });
        ServerProtocol(list);
        DlgScrollView houseView = Shown<DlgHomeVisitmain>().HouseView;
        Assert.Equal("Ann", houseView.GetCell(0).GetComponent<UILabel>().text);
        UICamera.Notify(houseView.GetCell(0).gameObject, "OnClick", null);
        Assert.True(Sent("game command 167"), Log());

        // in the host's own house, in the home map (the shipped home instance 2): its landmark,
        // maids and a placed chair (35001, level 0 of the shipped upgrade row's config 35011)
        ServerCommand(new UEGSS2CNotifyHostPos { inst_id = 2 });
        long hostId = UEGlobal.GetHostPlayerID();
        byte[] name = Encoding.Unicode.GetBytes("Hero");
        ServerCommand(os =>
        {
            os.marshal((ushort)299); os.marshal(501); os.marshal(77); os.marshal(hostId);
            os.marshal(name.Length); foreach (byte b in name) os.marshal(b);
            os.marshal(0); os.marshal(1);
            foreach (int x in new[] { 1, 0, 0, 0, 1, 35001, 0 }) os.marshal(x);
            os.marshal(1); os.marshal(2); os.marshal(9001);
            os.marshal(2); os.marshal(9001);
        });
        Assert.Equal("Hero", home.CurrentHouseOwnerName);
        Assert.True(home.IsHostHaveLandMark());
        Assert.Equal(2, UEGlobal.GetHomeMaidMan().ActiveMaidIndex);
        // the upgrade dot: the chair's step to level 1 costs two of 34101, first not in the pack
        Assert.False(new UERedPointHomeUpgrade().CanShow());
        FeedPack(IVTR_TYPE.IVTR_NORMAL_PACK, 32, new[] { 0, 34101, 0, 2, 0 });
        Assert.True(new UERedPointHomeUpgrade().CanShow());

        // in its own house the host may decorate: the server's yes opens the decoration, whose
        // shop button opens the furniture shop; closing it ends the decorating
        Shown<DlgHomeDecorationPush>().decorationBtn.SimulateClick();
        Assert.True(Sent("game command 169"), Log());
        ServerCommand(os => { os.marshal((ushort)305); os.marshal(0); });
        DlgHomeDecoration decoration = Shown<DlgHomeDecoration>();
        decoration.shopBtn.SimulateClick();
        Assert.NotNull(Shown<DlgHomeFurnitureShop>());
        decoration.Close();
        Assert.Null(Shown<DlgHomeFurnitureShop>());
        Assert.True(Sent("game command 170"), Log());
        // out of the home maps the decorating button goes
        ServerCommand(new UEGSS2CNotifyHostPos { inst_id = 1 });
        Frames(2);
        Assert.Null(Shown<DlgHomeDecorationPush>());

        // the board: visitors' messages and the gift bags waiting for the host
        info._boardBtn.SimulateClick();
        DlgHomeBoard visitBoard = Shown<DlgHomeBoard>();
        Assert.True(Sent("protocol " + HomeGetVisitorMessage.PROTOCOL_TYPE), Log());
        HomeGetVisitorMessage_Re visitors = new HomeGetVisitorMessage_Re();
        visitors.message_vector.Add(new GNET.Rpcdata.VisitorMessage { msg = Octets.wrap("hi", "UNICODE") });
        visitors.low = 2;
        ServerProtocol(visitors);
        Assert.Equal("hi", visitBoard.LastMessageLabel.text);
        Assert.True(home.IsHostHaveGift());
        visitBoard.MessageInput.value = "thanks";
        visitBoard.SendBtn.SimulateClick();
        Assert.True(Sent("protocol " + HomeSetVisitorMessage.PROTOCOL_TYPE), Log());
    }

    [Fact]
    public void VisitingAHouseOfTheHomeRankingWalksToIt()
    {
        EnterWorld("visitor");
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        int map = UEGlobal.GetCurWorld().InstanceID;
        // the start world's map shows house 77 (the configuration is kept for the process: put back after)
        UEInstance conf = UEGlobal.GetInsanceConf();
        Assert.True(conf.LoadXml("<InstanceConf><Instance id=\"" + map + "\"><MapPoint hometid=\"77\" pos=\"20,0,30\"/></Instance></InstanceConf>"));

        // a row of the home ranking, as the server lists it: its visit button walks the host there
        DlgRankHomePoint ranking = UIManager.Instance.OpenDialog<DlgRankHomePoint>(false);
        GetIntimeTop_Re top = new GetIntimeTop_Re { tid = (int)RANK_LIST_ID.RANKLIST_CAMP_STRONGHOLD, maxsize = 1 };
        top.items.Add(new GNET.Rpcdata.TopItem { name = new Octets("Ann"), value = 5, show1 = 77, show2 = map });
        ServerProtocol(top);
        DlgRankHomePointCell row = ranking._scrollView.GetCell(0).GetComponent<DlgRankHomePointCell>();
        Assert.Equal("Ann", row.nameLabel.text);
        row.visit_Btn.SimulateClick();
        Assert.True(host.IsAutoMoving(), Log());
        Assert.Equal(new Vector3(20, 0, 30), host.FSM.AfterMoveInstr.targetPos);
        conf.LoadXml(File.ReadAllText(Path.Combine(Root, "Assets", "Resources", "Config", "Instance.xml")));
    }

    [Fact]
    public void SignInIsSentAndTheServersAnswerMarksTheDayTaken()
    {
        // the shipped sign-in welfare (72): one award a day of the month
        EnterWorld("socialb");
        UEWelfareMan welfare = UEGlobal.GetWelfareMan();
        UEWelfareActivity signIn = welfare.GetSignInActivity();
        Assert.NotNull(signIn);
        Assert.Equal(72, signIn.GetID());

        // the server's data: today reached and not taken, one buy-back left
        int today = UETimeUtil.GetServDay(true) - 1;
        ServerProtocol(AwardNotify(72, today, 1 << today));
        ServerCommand(new UEGSS2CBuyBackActivityInfo { infos = new[] { new UEGSS2CBuyBackActivityInfo.InfosInfo { tid = 1, times = 1 } } });
        Assert.True(welfare.CanSignInToday());

        // the welfare tab lists it and opens its page on the first row
        UIManager.Instance.OpenDialog<DlgChargeMain>(false).ClickTab(DlgChargeMain.ChargeTab.WELFARE);
        Assert.IsType<DlgWelfareCell>(Shown<DlgWelfare>().WelfareScrollView.GetCell(0));
        DlgWelfareSignIn dlg = Shown<DlgWelfareSignIn>();
        dlg.SignInBtn.SimulateClick();
        Assert.True(Sent("game command 72"), Log());

        // taken: today's bit is cleared
        ServerProtocol(AwardNotify(72, today, 0));
        Assert.False(welfare.CanSignInToday());
        Assert.Equal(UEWelfare.BatchAwardState.Geted, signIn.GetAwardStateByIndex(today));
        Assert.Equal(UEWelfare.BatchAwardState.Unfinished, signIn.GetAwardStateByIndex(today + 1));

        // a notify of two awards, the sign-in's unchanged, leaves it as it is
        int changes = 0;
        signIn.SetOnInfoChangeCallback(() => changes++);
        ChargeAwardNotify two = AwardNotify(9999, 0, 0);
        two.award.Add(new GNET.Rpcdata.ChargeAwardInfo { tid = 72, award_idx = today, award_mask = 0 });
        ServerProtocol(two);
        Assert.Equal(0, changes);
        Assert.True(signIn.HasServerData());

        // the shipped buy-back (row 1), its tier not reached: its go button asks to pay
        Shown<DlgWelfare>().SelectActivity(welfare.GetBuyBackActivity().GetID());
        Shown<DlgWelfareBuyBack>().BatchAwardScrollView.GetCell(0).GetComponent<DlgWelfareBatchAwardCellBase>().GoToBtn.SimulateClick();
        Assert.NotNull(Shown<DlgMsgBox>());
    }

    [Fact]
    public void ActivityWindowOpensAndTheGameServersAwardInfoIsKept()
    {
        // the shipped first-charge welfare (76), whose awards the game server counts
        EnterWorld("socialb");
        UIManager.Instance.OpenDialog<DlgMainMenu>(false)._activeButton.SimulateClick();
        Assert.NotNull(Shown<DlgActivityMain>());
        Assert.NotNull(Shown<DlgActivity>());

        UEWelfareActivity charge = UEGlobal.GetWelfareMan().GetActivityByID(76) as UEWelfareActivity;
        Assert.NotNull(charge);
        // on the charge-welfare tab, its award not reached: the go button opens the charge page
        UIManager.Instance.OpenDialog<DlgChargeMain>(false).ClickTab(DlgChargeMain.ChargeTab.WELFARE_RECHARE);
        Shown<DlgWelfareMultiAward>().BatchAwardScrollView.GetCell(0).GetComponent<DlgWelfareBatchAwardCellBase>().GoToBtn.SimulateClick();
        Assert.NotNull(Shown<DlgCharge>());
        UEGSS2CActivityAwardInfo info = new UEGSS2CActivityAwardInfo();
        info.info = new[] { new UEGSS2CActivityAwardInfo.InfoInfo { tid = 76, award_idx = 1, award_mask = 2 } };
        info.number_infos = new UEGSS2CActivityAwardInfo.Number_infosInfo[0];
        ServerCommand(info);
        Assert.Equal(UEWelfare.BatchAwardState.Geted, charge.GetAwardStateByIndex(0));
        Assert.Equal(UEWelfare.BatchAwardState.Ungeted, charge.GetAwardStateByIndex(1));
        Assert.Equal(UEWelfare.BatchAwardState.Unfinished, charge.GetAwardStateByIndex(2));
    }

    // sign-in awards come from the delivery server (the game server's award info is for the
    // activities it counts itself)
    static ChargeAwardNotify AwardNotify(int tid, int idx, int mask)
    {
        ChargeAwardNotify notify = new ChargeAwardNotify();
        notify.award = new RpcDataVector<GNET.Rpcdata.ChargeAwardInfo>();
        notify.award.Add(new GNET.Rpcdata.ChargeAwardInfo { tid = tid, award_idx = idx, award_mask = mask });
        return notify;
    }

    [Fact]
    public void HouseBidAnswerShowsAndAsksForTheHouseAgain()
    {
        EnterWorld("socialb");
        ServerCommand(new UEGSS2CHomeAcutionRe { info = new UEGSS2CHomeAcutionRe.InfoInfo { house_id = 12 }, retcode = 0, world_id = 3 });
        Assert.True(Noticed("HOME_BID_SUCCESS"));
        Assert.True(Sent("game command 167"), Log());
    }

    [Fact]
    public void CoupleInfoSetsTheMarriageStateAndEngagedHostsCannotProposeAgain()
    {
        EnterWorld("socialb");
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        // the marriage part of the host's page: a single host's button opens the single page,
        // which proposes to the selected player only (none selected: nothing sent)
        DlgHostMarryInfo marryInfo = UIManager.Instance.OpenDialog<DlgHomeInfo>(false).GetDialog<DlgHostMarryInfo>();
        marryInfo.MarryStateBtn.SimulateClick();
        DlgMarriageInfoSingle single = Shown<DlgMarriageInfoSingle>();
        Assert.NotNull(single);
        single.EngageBtn.SimulateClick();
        Assert.True(Noticed("ENGAGE_TARGET_INVALID"), Log());
        Assert.False(Sent("game command 135"), Log());
        single.Close();

        SyncCoupleInfoToClient sync = new SyncCoupleInfoToClient();
        sync.handle = 1;
        sync.member = new GNET.Rpcdata.CoupleMember();
        sync.member.husband = host.CID;
        sync.member.husband_name = Octets.wrap("Hero", "UNICODE");
        sync.member.wife = 4242;
        sync.member.wife_name = Octets.wrap("Bea", "UNICODE");
        sync.member.marry_status = (int)UEPlayerDef.MARRIAGE_STATE.ENGAGEMENT;
        ServerProtocol(sync);

        Assert.Equal(UEPlayerDef.MARRIAGE_STATE.ENGAGEMENT, host.MarriageState);
        Assert.Equal(4242, host.SpouseId);
        UEHostMarry marry = UEGlobal.GetHostMerry();
        Assert.Equal("Bea", marry.GetSpouseName());
        Assert.Equal(1, marry.GetCurMarryLv());
        // the engaged window's success state offers none of the proposal's buttons
        DlgMarryEngaged proposal = UIManager.Instance.GetDialog<DlgMarryEngaged>();
        Assert.False(proposal.SenderEngagedBtn.gameObject.activeInHierarchy || proposal.RecAgreeBtn.gameObject.activeInHierarchy || proposal.RecRefuseBtn.gameObject.activeInHierarchy);

        // engaged already: a proposal is refused before anything is sent
        Assert.False(marry.CanEngaged(777, false));
        Assert.True(marry.CanDoMarryOp(false));

        // the engaged window: choose the wedding, open it, mail the invitations
        UIManager.Instance.CloseDialog<DlgMarryEngaged>();
        marryInfo.MarryStateBtn.SimulateClick();
        DlgMarriageInfoEngagedMain engaged = Shown<DlgMarriageInfoEngagedMain>();
        Assert.NotNull(engaged);
        Shown<DlgMarriageInfoEngagedWedding>().SelectBtn.SimulateClick();
        Assert.True(Sent("game command 136"), Log());
        engaged.ClickTab(DlgMarriageInfoEngagedMain.EngagedTab.WeddingOpen);
        Shown<DlgMarriageInfoEngagedWeddingOpen>().OpenBtn.SimulateClick();
        Assert.True(Sent("game command 137"), Log());
        engaged.ClickTab(DlgMarriageInfoEngagedMain.EngagedTab.SendInvite);
        DlgMarriageInfoEngagedSendInvite invite = Shown<DlgMarriageInfoEngagedSendInvite>();
        invite.SendBtn.SimulateClick();
        Assert.True(Sent("game command 138"), Log());
        sync.handle = 13;
        ServerProtocol(sync);
        Assert.True(invite.SentNode.activeSelf);
        Assert.False(invite.SendBtn.gameObject.activeSelf);
        engaged.Close();

        // going to the spouse waits for the server's cool time of it, then sends 139 after the progress
        UEGSS2CSetCoolDown cool = new UEGSS2CSetCoolDown();
        cool.idx = UENetDef.COOL_TIME.CT_RELEASE_GOTO_COUPLE;
        cool.cdTime = 60000;
        ServerCommand(cool);
        marryInfo.CoupleGoBtn.SimulateClick();
        Assert.True(Noticed("MARRY_COUPLE_GOTO_COOLDOWN"), Log());
        Assert.False(Sent("game command 139"), Log());
        cool.cdTime = 0;
        ServerCommand(cool);
        marryInfo.CoupleGoBtn.SimulateClick();
        Assert.True(Sent("game command 139"), Log());

        // the spouse asks to open the wedding: the host agrees, answering the server's request
        Rpc ask = (Rpc)Protocol.Create(884);
        ask.xid &= 0x7fffffffu;
        ServerProtocol(ask);
        DlgMarriageOpenReady ready = UIManager.Instance.GetDialog<DlgMarriageOpenReady>();
        Assert.True(ready.AnswerNode.activeSelf);
        ready.AgreeBtn.SimulateClick();
        Assert.True(Sent("protocol 884"), Log());
        Assert.Null(Shown<DlgMarriageOpenReady>());
    }

    [Fact]
    public void RedPacketWindowAsksForTheGuildsPacketsAndSendsWithTheShippedConfig()
    {
        EnterWorld("packets");
        // the window, as the chat input's red-packet button opens it, asks for the guild's packets
        DlgRedPacketMain main = UIManager.Instance.OpenDialog<DlgRedPacketMain>(false);
        Assert.True(UIManager.Instance.GetDialog("DlgRedPacketWorld").IsShow());
        Assert.True(Sent("protocol " + QueryRedPacketBrief.PROTOCOL_TYPE), Log());
        QueryRedPacketBrief_Re re = new QueryRedPacketBrief_Re();
        re.redpacket_list.Add(new GNET.Rpcdata.RedPacketBrief { id = 41, sender_id = 98, sender_name = Octets.wrap("Bo", "UNICODE"), total_amount = 300 });
        ServerProtocol(re);
        Assert.True(UEGlobal.GetRedPacketMan().HasUnReceivedLeaguePacket());

        // the guild tab lists it; choosing it grabs it
        main.ClickTab(DlgRedPacketMain.TaskTab.Tab_League);
        DlgGridCell packet = Part<DlgScrollView>(UIManager.Instance.GetDialog("DlgRedPacketLeague"), "RedPacketDisplayView").GetCell(0);
        Assert.Equal("Bo", packet.transform.Find("SenderName_NotOpen").GetComponent<UILabel>().text);
        UICamera.Notify(packet.gameObject, "OnClick", null);
        Assert.True(Sent("game command 201"), Log());

        // the send tab starts at the config's least count and sum, and sends what it shows
        main.ClickTab(DlgRedPacketMain.TaskTab.Tab_Send);
        DlgPanel send = UIManager.Instance.GetDialog("DlgRedPacketSend");
        Assert.True(send.IsShow());
        RED_PACKET_CONFIG conf = UEDataUtil.GetRedPacketConfig();
        Assert.NotNull(conf);
        Frames(2);
        Assert.Equal(conf.min_split_num.ToString(), Part<UIInput>(send, "CountInput").value);
        Assert.Equal(conf.min_total_amout.ToString(), Part<UIInput>(send, "AwardSumInput").value);
        // one tap on the count's and the sum's add button steps each once
        foreach (string name in new[] { "AddCountBtn", "AddAwardSumBtn" })
        {
            DlgButton add = Part<DlgButton>(send, name);
            add.SimulatePressDown();
            add.SimulatePressUp();
            add.SimulateClick();
        }
        Frames(2);
        Assert.Equal((conf.min_split_num + 1).ToString(), Part<UIInput>(send, "CountInput").value);
        Assert.Equal((conf.min_total_amout + 100).ToString(), Part<UIInput>(send, "AwardSumInput").value);
        Part<DlgButton>(send, "SendButton").SimulateClick();
        DlgMsgBox box = Shown<DlgMsgBox>();
        Assert.NotNull(box);
        box._okButton.SimulateClick();
        Assert.True(Sent("game command 200"), Log());
    }

    [Fact]
    public void GrabbingARedPacketShowsTheAmount()
    {
        EnterWorld("socialb");
        RefreshRedPacket packet = new RefreshRedPacket();
        packet.channel = (byte)UENetDef.ChatChannel.WORLD;
        packet.packet_brief = new GNET.Rpcdata.RedPacketBrief();
        packet.packet_brief.id = 31;
        packet.packet_brief.sender_id = 99;
        packet.packet_brief.sender_name = Octets.wrap("Ann", "UNICODE");
        packet.packet_brief.total_amount = 500;
        ServerProtocol(packet);
        UERedPacketMan man = UEGlobal.GetRedPacketMan();
        Assert.NotNull(man.FindRedPacketByID(31));
        Assert.True(man.HasUnReceivedWorldPacket());

        // the grab goes to the server; its answer shows the amount and asks for the receivers
        UEC2SCmd.ReceiveRedPacket(31);
        Assert.True(Sent("game command 201"), Log());
        ServerCommand(os => { os.marshal((ushort)338); os.marshal(0); os.marshal(31u); os.marshal(25); os.marshal(0); });
        DlgRedPacketGrab grab = UIManager.Instance.GetDialog<DlgRedPacketGrab>();
        Assert.NotNull(grab);
        Assert.Equal("x25", grab.sendAmoutLable.text);
        Assert.True(Sent("protocol 3009"), Log());

        // a refused grab shows no amount
        grab.Close();
        ServerCommand(os => { os.marshal((ushort)338); os.marshal(1); os.marshal(31u); os.marshal(0); os.marshal(0); });
        Assert.Null(Shown<DlgRedPacketGrab>());
        Assert.Null(Shown<DlgRedPacketNothing>());
    }

    [Fact]
    public void LotteryDrawIsSentAndItsPrizesShown()
    {
        EnterWorld("socialb");
        DlgMainMenu menu = UIManager.Instance.OpenDialog<DlgMainMenu>(false);
        menu.ButtonLottery.SimulateClick();
        Assert.True(Sent("game command 38"), Log());
        DlgLottery lottery = UIManager.Instance.GetDialog<DlgLottery>();
        Assert.NotNull(lottery);

        // one free lucky draw: the single money draw shows it
        ServerCommand(new UEGSS2CLuckyDrawData { free_lucky_times = 1 });
        Assert.True(UEGlobal.GetLottery().CanFreeLuckyLottery());
        Assert.Equal(1, lottery.MoneyOneLottery.GetFreeTimes());
        Assert.Equal(0, lottery.MoneyTenLottery.GetFreeTimes());

        lottery.MoneyOneLottery.DrawBtn.SimulateClick();
        Assert.True(Sent("game command 39"), Log());
        UEGSS2CLuckyDrawResult result = new UEGSS2CLuckyDrawResult();
        result.prizes = new[] { new UEGSS2CLuckyDrawResult.Prize { tid = 11, count = 1 }, new UEGSS2CLuckyDrawResult.Prize { tid = 12, count = 2 } };
        ServerCommand(result);
        // the lottery plays its result effect, then shows the prizes
        Assert.Null(Shown<DlgLotteryResult>());
        Assert.True(RunUntil(() => Shown<DlgLotteryResult>() != null, (int)(lottery.ShowResultDlgTime * 30) + 10));
        Assert.Equal("2", UIManager.Instance.GetDialog<DlgLotteryResult>().PrizeCountLabel.text);

        // a refused draw opens no result
        UIManager.Instance.CloseDialog<DlgLotteryResult>();
        ServerCommand(new UEGSS2CLuckyDrawResult { retcode = 5 });
        Assert.Null(Shown<DlgLotteryResult>());
    }

    [Fact]
    public void RandomShopShowsTheServersGoodsAndAsksForNewOnes()
    {
        EnterWorld("socialb");
        LoadData(Section(DATA_TYPE.DT_ITEM_EXCHANGE_CONFIG, Exchange(801, 0), Exchange(802, 0)));
        UIManager.Instance.OpenDialog<DlgMainMenu>(false).ButtonExchange.SimulateClick();
        DlgExchangeMain main = UIManager.Instance.GetDialog<DlgExchangeMain>();
        Assert.NotNull(main);
        DlgExchangeRandom random = UIManager.Instance.OpenDialog<DlgExchangeRandom>();

        // two goods, one already bought
        UEGSS2CRandomStoreData data = new UEGSS2CRandomStoreData();
        data.goods = new[] { new UEGSS2CRandomStoreData.Goods { exchange_id = 801 }, new UEGSS2CRandomStoreData.Goods { exchange_id = 802, bought = true } };
        ServerCommand(data);
        Assert.Equal(2, UEGlobal.GetExchangeRandomMan().StoreData.goods.Length);
        Assert.Equal("1", random.GoodsCountLabel.text);

        random.RefreshBtn.SimulateClick();
        Assert.True(Sent("game command 88"), Log());

        // a good is bought from the random store the client settings name (the shipped store 1)
        ServerCommand(new UEGSS2CRandomStoreData { goods = new[] { new UEGSS2CRandomStoreData.Goods { exchange_id = 34001 } } });
        random.ItemView.GetCell(0).GetCellComponent<DlgExchangeItem>().ExchangeBtn.SimulateClick();
        Assert.True(Sent("game command 123"), Log());
        Assert.Equal(1, BitConverter.ToInt32(Sent(123)[0], 2));

        // the home's shopping cart with nothing previewed buys nothing
        DlgHomeShoppingCart cart = UIManager.Instance.OpenDialog<DlgHomeShoppingCart>(false);
        Assert.Equal("0", cart.CountLabel.text);
        cart.BuyBtn.SimulateClick();
        Assert.True(Noticed("HOME_SHOPPINGCART_EMPTY"), Log());
        Assert.False(Sent("game command 163"), Log());
    }

    [Fact]
    public void ExchangeStopsWithoutMoneyAndKeepsTheDailyLimits()
    {
        EnterWorld("socialb");
        // a good that costs more than the money a role enters the world with
        int cost = (int)GameServer.LinkServer.START_MONEY + 1;
        LoadData(Section(DATA_TYPE.DT_ITEM_EXCHANGE_CONFIG, Exchange(801, cost)));
        DATA_TYPE dt;
        ITEM_EXCHANGE_CONFIG config = (ITEM_EXCHANGE_CONFIG)UEGlobal.GetDataMan().GetData(801, ID_SPACE.ID_SPACE_CONFIG, out dt);
        Assert.Equal(cost, config.cost_money);

        // the good in the random shop's grid, its cost shown
        DlgExchangeRandom random = UIManager.Instance.OpenDialog<DlgExchangeRandom>();
        ServerCommand(new UEGSS2CRandomStoreData { goods = new[] { new UEGSS2CRandomStoreData.Goods { exchange_id = 801 } } });
        DlgExchangeItem item = random.ItemView.GetCell(0).GetCellComponent<DlgExchangeItem>();
        Assert.Contains(cost.ToString(), item.CostView.GetCell(0).GetCellComponent<UILabel>(2).text);
        item.ExchangeBtn.SimulateClick();
        Assert.True(Noticed("NOT_ENOUGH_MONEY"), Log());
        Assert.False(Sent("game command 123"), Log());

        // the exchanges left today per cost item, as the server counts them
        UEGSS2CExchangeLimitItemInfo limits = new UEGSS2CExchangeLimitItemInfo();
        limits.items = new[] { new UEGSS2CExchangeLimitItemInfo.LimitItem { item_id = 2523, rest_times = 2 } };
        ServerCommand(limits);
        int rest;
        Assert.True(UEGlobal.GetHostUser().ExchangeLimitMan.GetItemRestTimes(2523, out rest));
        Assert.Equal(2, rest);
        Assert.False(UEGlobal.GetHostUser().ExchangeLimitMan.GetItemRestTimes(2524, out rest));
    }

    static Record Exchange(uint id, int money)
    {
        return w =>
        {
            w.Write(id); w.Write("good" + id);
            w.Write(0u); w.Write(1); w.Write(0u); w.Write(0u); w.Write(0); w.Write(0u); w.Write(0u);
            w.Write(0); w.Write(999); w.Write(0u); w.Write(0); w.Write(0u); w.Write(0u); w.Write(0u); w.Write(0u); w.Write(0);
            for (int i = 0; i < 6; i++) { w.Write(0u); w.Write(0); }
            w.Write(money); w.Write(0); w.Write(0); w.Write(0u); w.Write(0); w.Write(0);
            w.Write(0); w.Write(0u); w.Write(0); w.Write(0); w.Write(0u); w.Write(0);
        };
    }
}
