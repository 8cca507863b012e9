using System;
using System.Collections.Concurrent;
using UnityEngine;
using GNET;
using GNET.Common;
using GNET.IO;
using GNET.Rpcdata;
using Xunit;

// The social jobs (chat, mail, friends, team, league, auction) with the game started as the player
// starts it, its session linked to a listener of the test and the host in the world (as SelectRole_Re
// puts it there). What the client sends is read off the link; the server's replies go back over it
// and through the session's own handlers.
public class SocialTests : TestGame
{
    /// <summary>
    /// The host's role id. It is put on the selected role and on the session's CharacterID, so the
    /// client's requests carry it and the replies the tests build are addressed to it.
    /// </summary>
    const long kHostId = 8192;

    // the link server's side: keeps what arrives, sends what the test gives it
    private class Listener : Manager
    {
        public readonly BlockingCollection<Protocol> Received = new BlockingCollection<Protocol>();
        public Session Link;

        public Listener()
        {
            // Port 0 lets the system pick a free port. The port actually bound is read back from
            // the acceptor and given to the selected server.
            HostName = "127.0.0.1";
            Port = 0;
        }

        /// <summary>
        /// This is the one session the client opens. Reply sends on it, so EnterWorld waits until
        /// it is set.
        /// </summary>
        protected override void OnAddSession(Session session) { Link = session; }
        protected override void OnDelSession(Session session) { }
        protected override void OnAbortSession(Session session) { }
        /// <summary>
        /// Protocols arrive off the test thread. The blocking collection lets Take and NothingSent
        /// wait on them with a timeout.
        /// </summary>
        public override void OnRecvProtocol(Session session, Protocol protocol) { Received.Add(protocol); }
        public override string Identification() { return "listener"; }
    }

    readonly Listener mLink = new Listener();
    AcceptIO mAcceptor;

    public SocialTests()
    {
        // xUnit never calls Dispose on an instance whose constructor threw. A failed entry is torn
        // down here so the acceptor and the started game do not outlive the test.
        try
        {
            EnterWorld();
        }
        catch
        {
            Dispose();
            throw;
        }
    }

    public override void Dispose()
    {
        // The acceptor may be null when the constructor failed before Protocol.Server ran.
        base.Dispose();
        if (mAcceptor != null) mAcceptor.Stop();
    }

    // start up to the login screen, open the session to the listener (the selected server's port
    // is the listener's), then the selected role enters the world as SelectRole_Re makes it
    void EnterWorld()
    {
        StartToLogin();
        // the shipped list's local server, picked as the server list picks it
        UEServerMan servers = UEGlobal.GetServerListMan();
        int zone = 0, index = 0;
        // The lookup returns false when the server is not in the list. The zone and index it fills
        // are what SetSelectID takes.
        Assert.True(servers.GetServerInfoIndex(servers.GetServerInfoByClusterID(1, false), ref zone, ref index));
        servers.SetSelectID(zone, index);
        Assert.NotNull(servers.GetSelectServer());

        // The listener's port is known only once the acceptor exists. SetPorts therefore comes
        // after it, and Open comes after SetPorts, because Open connects to the selected server's
        // ports.
        mAcceptor = Protocol.Server(mLink);
        PollIO.Init();
        servers.GetSelectServer().SetPorts(mAcceptor.LocalPort.ToString());
        UESession sess = UEGlobal.GetSession();
        Assert.True(sess.Open());
        // Waits at most 200 × 10 ms = 2 s for both ends: the listener's Link, which Reply needs,
        // and the client's Connected.
        for (int i = 0; i < 200 && (mLink.Link == null || !sess.Connected); i++) System.Threading.Thread.Sleep(10);
        Assert.True(sess.Connected);
        // the login's challenge timer, stopped as the login answers stop it
        sess.DoOvertimeCheck(false, 0, 0);

        NetRoleInfo role = new NetRoleInfo();
        role.id = kHostId;
        role.name = new Octets("Host");
        role.level = 30;
        // Without the role and the CharacterID, the world is entered as no role, and the outgoing
        // roleid checks would fail.
        UEGlobal.GetGameRun().SelRoleInfo = role;
        sess.CharacterID = kHostId;
        UEMainFrame.Get().StartGame(1, Vector3.zero);
        Assert.True(RunUntil(() => UIManager.Instance.GetDialog<DlgMain>() != null, 60));
        // the loading screen goes once the world is there
        DlgLoading loading = UIManager.Instance.GetDialog<DlgLoading>();
        // Not asserted, because the loading dialog may already be gone (null) by the time DlgMain
        // shows.
        RunUntil(() => loading == null || loading.IsClosed(), 60);
        // Taking EnterWorld also drops everything the client sent before it, so each test's Takes
        // begin after entry.
        Assert.IsType<EnterWorld>(Take<Protocol>(p => p is EnterWorld));
    }

    // the next protocol the client sent that matches
    T Take<T>(Func<Protocol, bool> match = null) where T : Protocol
    {
        Protocol p;
        // Each wait lasts up to 3 s. Protocols that do not match are thrown away, so a later Take
        // can no longer find one that an earlier Take skipped past.
        while (mLink.Received.TryTake(out p, 3000))
        {
            if (p is T && (match == null || match(p))) return (T)p;
        }
        // Assert.Fail throws. The return only satisfies the compiler.
        Assert.Fail("the client sent no " + typeof(T).Name);
        return null;
    }

    // the next game command the client sent, read back as the server reads it
    OctetsStreamLE TakeCmd(ushort id)
    {
        // The first two bytes are the command id, low byte first. For example, bytes 0x91, 0x00
        // give 145.
        LineData data = Take<LineData>(p => p is LineData l && l.command_data.size() >= 2
            && (l.command_data.buffer[0] | (l.command_data.buffer[1] << 8)) == id);
        // The stream still starts at the id, so a caller unmarshals the ushort before reading the
        // fields.
        return new OctetsStreamLE(data.command_data);
    }

    bool NothingSent<T>() where T : Protocol
    {
        // Two frames let anything the last action queued go out before the queue is read.
        Frames(2);
        Protocol p;
        // Everything is drained until 200 ms pass with nothing new, including protocols of other
        // types. Those are lost to later Takes.
        while (mLink.Received.TryTake(out p, 200))
        {
            if (p is T) return false;
        }
        return true;
    }

    // the server's reply: over the link, then handled as the frames run
    new void Reply(Protocol p)
    {
        // Fails when the listener has no session.
        Assert.True(mLink.Send(mLink.Link, p));
        for (int i = 0; i < 50; i++)
        {
            System.Threading.Thread.Sleep(10);
            Frames(1);
        }
    }

    // the notice an action shows (the tip dialog opened afresh for it)
    string Notice(Action act)
    {
        DlgTipMan tips = UIManager.Instance.GetDialog<DlgTipMan>();
        // A tip still open from earlier would otherwise be read as this action's notice. The Tick
        // lets the close take effect before the action.
        if (tips != null) tips.Close();
        UIManager.Instance.Tick();
        act();
        tips = UIManager.Instance.GetDialog<DlgTipMan>();
        // Null means the action showed no tip.
        return tips != null && tips.IsShow() ? tips._tipLabel.text : null;
    }

    // the text a list's cells show
    static System.Collections.Generic.List<string> Lines(DlgGridViewBase list)
    {
        System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
        foreach (DlgGridCell cell in list.GetCellList())
        {
            // With false, labels on inactive objects are skipped, so only the text a cell actually
            // shows is listed.
            foreach (UILabel label in cell.GetComponentsInChildren<UILabel>(false)) lines.Add(label.text);
        }
        return lines;
    }

    [Fact]
    public void WorldChatGoesOutAndTheServersLineShowsInTheChat()
    {
        // the main screen's mini chat opens the chat on the last channel (world at first)
        DlgChatOutputMini mini = UIManager.Instance.GetDialog<DlgMain>().GetDialog<DlgChatOutputMini>();
        mini.Show();
        mini._openChatBtn.SimulateClick();
        DlgChatMain chat = UIManager.Instance.GetDialog<DlgChatMain>();
        chat._input.value = "hello all";
        chat._sendBtn.SimulateClick();
        PublicChat sent = Take<PublicChat>();
        Assert.Equal((byte)UENetDef.ChatChannel.WORLD, sent.channel);
        Assert.Equal(kHostId, sent.roleid);

        WorldChat line = new WorldChat();
        line.channel = (byte)UENetDef.ChatChannel.WORLD;
        line.roleid = 9001;
        line.name = new Octets("Other");
        line.msg = new Octets("good day");
        Reply(line);
        // The line is kept by the chat manager first; the two lists below only draw what it holds.
        Assert.Contains(UEGlobal.GetChatMan().GetChannelMsgs(UENetDef.ChatChannel.WORLD), m => m.msg.Contains("good day"));
        Assert.Contains(Lines(chat._msgList), l => l.EndsWith("Other:good day"));
        Assert.Contains(Lines(mini._msgList), l => l.Contains("good day"));

        // the local tab sends on its channel
        chat._gridViewTab.SelectCell((int)UENetDef.ChatChannel.LOCAL, true);
        chat._input.value = "hello here";
        chat._sendBtn.SimulateClick();
        Assert.Equal((byte)UENetDef.ChatChannel.LOCAL, Take<PublicChat>().channel);
        // the input part opens the chat skins
        UIManager.Instance.GetDialog<DlgChatMain>().GetDialog<DlgChatInput>().ChatSkinBtn.SimulateClick();
        Assert.NotNull(Shown<DlgChatSkin>());
    }

    [Fact]
    public void VoiceRecordedIsSentAndAClipHeardIsFetchedAndPlayed()
    {
        DlgMainSendVoice voice = UIManager.Instance.GetDialog<DlgMain>().GetDialog<DlgMainSendVoice>();
        voice.Show();
        Assert.Equal(UENetDef.ChatChannel.WORLD, voice.GetCurChannel());
        voice.LongPressCallBack();
        Assert.True(voice.IsRecording());
        voice.PressUpCallBack(true);
        PublicChat sent = Take<PublicChat>();
        Assert.Equal((byte)UENetDef.ChatChannel.WORLD, sent.channel);
        // The host's own voice line is stored as a normal message, not a new one to be heard.
        ChatMsg mine = Assert.Single(UEGlobal.GetChatMan().GetChannelMsgs(UENetDef.ChatChannel.WORLD));
        Assert.Equal(VoiceItem.VoiceState.NORMAL, mine.voiceItem.state);

        // released off the button: the clip is dropped
        voice.LongPressCallBack();
        voice.PressUpCallBack(false);
        Assert.True(NothingSent<PublicChat>());

        // another's line with that clip: a click fetches it and plays it
        WorldChat line = new WorldChat();
        line.channel = (byte)UENetDef.ChatChannel.WORLD;
        line.roleid = 9001;
        line.name = new Octets("Other");
        // The other player's line carries the same clip payload the host sent, so the click has a
        // clip to fetch.
        line.msg = sent.msg;
        Reply(line);
        ChatMsg heard = UEGlobal.GetChatMan().GetChannelMsgs(UENetDef.ChatChannel.WORLD).Find(m => m.playerID == 9001);
        Assert.Equal(VoiceItem.VoiceState.NEW_MSG, heard.voiceItem.state);
        heard.voiceItem.HandleClickVoiceItem();
        Assert.Equal(VoiceItem.VoiceState.PLAYING, heard.voiceItem.state);
        // The fetched clip is written to disk before it plays.
        Assert.True(System.IO.File.Exists(heard.voiceItem.filePath));
    }

    [Fact]
    public void PrivateReplyShowsInTheOpenTalkAndWaitsUnreadOnceClosed()
    {
        DlgChatMain.ChatWithFriend(9001);
        DlgChatMain chat = Shown<DlgChatMain>();
        // the talk asks for its history on opening; the reply shows it
        Assert.Equal(9001L, Take<GetMessage>().opposite_roleid);
        GetMessage_Re history = new GetMessage_Re();
        history.opposite_roleid = 9001;
        MessageInfo old = new MessageInfo();
        old.roleid = 9001;
        old.msg = new Octets("earlier");
        history.messages.Add(old);
        Reply(history);
        Assert.Contains(Lines(chat._msgList), l => l.EndsWith(":earlier"));

        chat._input.value = "hi there";
        chat._sendBtn.SimulateClick();
        Assert.Equal(9001L, Take<PrivateChat>().dst_roleid);

        // the line of a sender the client does not know shows the name the packet gives
        PrivateChat line = new PrivateChat();
        line.src_roleid = 9001;
        line.dst_roleid = kHostId;
        line.src_name = new Octets("Other");
        line.msg = new Octets("hi back");
        Reply(line);
        // Three cells: the history line, the host's own line and the reply.
        Assert.Equal(3, chat._msgList.GetCellCount());
        Assert.Contains(Lines(chat._msgList), l => l.EndsWith("Other:hi back"));
        // Nothing counts as unread while the talk with the sender is open.
        Assert.Equal(0, UEGlobal.GetChatMan().GetTempNewMsgNum());

        // the chat closed: the next line waits as unread
        chat.Close();
        Reply(line);
        Assert.Equal(1, UEGlobal.GetChatMan().GetTempNewMsgNum());
    }

    [Fact]
    public void MailListReadAndAttachmentTaken()
    {
        DlgMain main = UIManager.Instance.GetDialog<DlgMain>();
        main.MailBtn.SimulateClick();
        DlgChatMail list = Shown<DlgChatMail>();
        Assert.NotNull(list);
        Assert.Equal(kHostId, Take<GetMailList>().roleid);

        GetMailList_Re re = new GetMailList_Re();
        re.roleid = kHostId;
        re.mail_list = new RpcDataVector<MailHeader>();
        MailHeader header = new MailHeader();
        header.id = 7;
        header.sender = 9001;
        header.sender_name = new Octets("Other");
        header.title = new Octets("gift");
        re.mail_list.Add(header);
        Reply(re);
        // A row reads as the sender name, a colon and a space, then the title.
        Assert.Equal(new[] { "Other: gift" }, Lines(list._mailList));
        // The mail counts as new until its body is read (0 below).
        Assert.Equal(1, UEGlobal.GetMailMan().GetNewMailNum());

        list.ReadMail(0);
        Assert.Equal((ushort)7, Take<GetMail>().mail_id);
        GetMail_Re body = new GetMail_Re();
        body.roleid = kHostId;
        body.mail = new Mail();
        body.mail.mail_id = 7;
        body.mail.sender_id = 9001;
        body.mail.sender_name = new Octets("Other");
        body.mail.title = new Octets("gift");
        body.mail.content = new Octets("for you");
        body.mail.attachment = new Octets(new byte[] { 1, 2 });
        Reply(body);
        DlgSystemMail read = UIManager.Instance.GetDialog<DlgSystemMail>();
        Assert.Equal("for you", read._contentLabel.text);
        // Reading the body clears the mail's new mark.
        Assert.Equal(0, UEGlobal.GetMailMan().GetNewMailNum());

        read._getAttachBtn.SimulateClick();
        Assert.Equal((ushort)7, Take<GetMailAttach>().mail_id);
        // refused (e.g. the packs are full): the error shows and the mail stays open
        GetMailAttach_Re full = new GetMailAttach_Re();
        full.mail_id = 7;
        full.retcode = (int)NET_ERROR.ERROR_MAIL_EXCEED_INV_CAP;
        // The reply is sent inside Notice so the tip it raises is the one captured.
        Assert.Equal(UEGlobal.GetNetErrorMsg(NET_ERROR.ERROR_MAIL_EXCEED_INV_CAP), Notice(() => Reply(full)));
        Assert.True(read.IsShow());

        read._getAttachBtn.SimulateClick();
        Assert.Equal((ushort)7, Take<GetMailAttach>().mail_id);
        GetMailAttach_Re taken = new GetMailAttach_Re();
        taken.mail_id = 7;
        Reply(taken);
        // A successful take closes the read dialog.
        Assert.Null(UIManager.Instance.GetDialog<DlgSystemMail>());

        // read again, the mail is asked for afresh; its sender's mails are blocked, then it is deleted
        list.ReadMail(0);
        Assert.Equal((ushort)7, Take<GetMail>().mail_id);
        // With no attachment the take button is hidden.
        body.mail.attachment = new Octets();
        Reply(body);
        Assert.False(Shown<DlgSystemMail>()._getAttachBtn.IsShow());
        Shown<DlgSystemMail>()._blockBtn.SimulateClick();
        Assert.Equal(9001L, Take<BlockPlayerMail>().target_roleid);
        list.ReadMail(0);
        // The GetMail that ReadMail sent is left on the link. The next Take skips it on its way to
        // DeleteMail.
        Reply(body);
        Shown<DlgSystemMail>()._deleteBtn.SimulateClick();
        Assert.Equal((ushort)7, Take<DeleteMail>().mail_id);
        DeleteMail_Re deleted = new DeleteMail_Re();
        deleted.mail_id = 7;
        Reply(deleted);
        Assert.Empty(Lines(list._mailList));
        // The take-all request goes out even with the list empty.
        list._getAllAttachBtn.SimulateClick();
        Assert.Equal(kHostId, Take<GetAllMailAttach>().roleid);
    }

    [Fact]
    public void ChatMasksBadWordsAndKeepsTheWorldCooldown()
    {
        UEGlobal.GetGame().LstBadWords.Add("darn");
        UEClientSpecialConf conf = UEGlobal.GetClientSpecialConf();
        // The client config is shared across the game. The three values are saved here and
        // restored in the finally block, so the zeroed cooldown does not reach other tests.
        int cd = conf.LoginWorldChatCdTime, min = conf.ChatCDPlayerLevelMin, max = conf.ChatCDPlayerLevelMax;
        try
        {
            conf.LoginWorldChatCdTime = 0;
            conf.ChatCDPlayerLevelMin = 0;
            conf.ChatCDPlayerLevelMax = 0;
            UEChatMan chat = UEGlobal.GetChatMan();
            Assert.True(chat.SendMsg("oh darn it", UENetDef.ChatChannel.WORLD));
            // The bad word is masked with one asterisk per letter: "darn" becomes "****".
            Assert.Equal("oh **** it", UEDataUtil.UnmarshalString(Take<PublicChat>().msg));

            // with a cooldown, a second world line within it is refused with the seconds left
            conf.LoginWorldChatCdTime = 30;
            string notice = Notice(() => Assert.False(chat.SendMsg("again", UENetDef.ChatChannel.WORLD)));
            // The text is built from the string table with the seconds still left.
            Assert.Equal(string.Format(UEGlobal.GetString("CHAT_TOO_EARLY"), chat.GetSendLeftTime()), notice);
            Assert.True(NothingSent<PublicChat>());

            // no team: the team channel is closed; the league channel too
            Assert.False(chat.SendMsg("team?", UENetDef.ChatChannel.TEAM));
            Assert.False(chat.SendMsg("league?", UENetDef.ChatChannel.LEAGUE));
            Assert.True(NothingSent<PublicChat>());
        }
        finally
        {
            conf.LoginWorldChatCdTime = cd;
            conf.ChatCDPlayerLevelMin = min;
            conf.ChatCDPlayerLevelMax = max;
        }
    }

    [Fact]
    public void FriendAddedThenPrivateTalk()
    {
        UEC2SDlv.AddFriend(9001L);
        GNET.AddFriend ask = Take<GNET.AddFriend>();
        Assert.Equal(kHostId, ask.src_roleid);
        Assert.Equal(9001L, ask.dst_roleid);

        // the server refuses (a full list): nobody is added
        AddFriend_Re refused = new AddFriend_Re();
        // A nonzero retcode is a refusal. The friend in the reply is not added.
        refused.retcode = (int)NET_ERROR.NETERR_FAIL;
        refused.friendinfo = new FriendInfo();
        refused.friendinfo.roleid = 9001;
        Reply(refused);
        Assert.False(UEGlobal.GetFriendMan().isFriend(9001));

        // The retcode is left at its default, which the handler takes as success.
        AddFriend_Re re = new AddFriend_Re();
        re.src_roleid = kHostId;
        re.friendinfo = new FriendInfo();
        re.friendinfo.roleid = 9001;
        re.friendinfo.name = new Octets("Other");
        Reply(re);
        Assert.True(UEGlobal.GetFriendMan().isFriend(9001));

        // the friend list of the main screen's friend button shows them
        UIManager.Instance.GetDialog<DlgMain>().FriendBtn.SimulateClick();
        DlgChatFriend friends = UIManager.Instance.GetDialog<DlgChatFriend>();
        Assert.Contains("Other", Lines(friends._friendList));

        // a friend already: asking again sends nothing
        Assert.Equal(UEGlobal.GetString("FIREND_ADD_ALREADY"), Notice(() => UEC2SDlv.AddFriend(9001L)));
        Assert.True(NothingSent<GNET.AddFriend>());

        // their private line lands in the talk with them
        PrivateChat line = new PrivateChat();
        line.src_roleid = 9001;
        line.dst_roleid = kHostId;
        line.src_name = new Octets("Other");
        line.msg = new Octets("hi friend");
        Reply(line);
        // The line may be counted as unread or kept under the friend's messages. Either one is
        // accepted.
        Assert.True(UEGlobal.GetChatMan().GetTempNewMsgNum() > 0 || UEGlobal.GetChatMan().GetFriendMsgs(9001).Count > 0);
    }

    [Fact]
    public void FriendListAskedAFriendsActionsSentAndAMailWritten()
    {
        UIManager.Instance.GetDialog<DlgMain>().FriendBtn.SimulateClick();
        DlgChatFriend friends = Shown<DlgChatFriend>();
        Assert.Equal(kHostId, Take<GetMailAndFriend>().roleid);

        GetMailAndFriend_Re re = new GetMailAndFriend_Re();
        re.roleid = kHostId;
        re.friends = new RpcDataVector<FriendInfo>();
        FriendInfo other = new FriendInfo();
        other.roleid = 9001;
        other.name = new Octets("Other");
        re.friends.Add(other);
        Reply(re);
        Assert.Contains("Other", Lines(friends._friendList));

        // the row opens the talk with its actions
        friends._friendList.SelectCell(0, true);
        DlgFriendOperation operation = Shown<DlgChatNormal>().GetDialog<DlgFriendOperation>();
        Assert.Equal(9001L, operation.GetRoleID());
        Assert.Equal(DlgFriendOperation.OperType.Friend, operation.GetOperType());
        operation.InviteTeamBtn[0].SimulateClick();
        Assert.Equal(9001L, Take<TeamInvite>().invitee_id);

        // their reply shows in the open talk
        PrivateChat line = new PrivateChat();
        line.src_roleid = 9001;
        line.dst_roleid = kHostId;
        line.src_name = new Octets("Other");
        line.msg = new Octets("hi back");
        Reply(line);
        Assert.Contains("Other:hi back", Lines(Shown<DlgChatNormal>()._msgList));

        // flowers: an amount picked is paid in diamonds (10 a flower) and sent
        Assert.Equal(0, Feed(new UEGSS2CHostCash { amount = 100 }));
        Shown<DlgChatNormal>()._flowerBtn.SimulateClick();
        DlgFlowerGive flowers = Shown<DlgFlowerGive>();
        flowers.SendFlowersView.SelectCell(0, true);
        Shown<DlgMsgBox>()._okButton.SimulateClick();
        // The command id is skipped first; the first field after it is the receiving role.
        OctetsStreamLE gift = TakeCmd(new UEGSC2SSendFlowers().idCmd);
        gift.unmarshal_ushort();
        Assert.Equal(9001L, gift.unmarshal_long());
        flowers.Close();

        // a mail with an item of the bag picked from its attachment slot
        Assert.True(UEGlobal.GetDataMan().Load(Templates(new COMMON_MATERIAL_ESSENCE { id = 1001, name = "Herb", item_prop = new ITEM_PROP { pile_num_max = 99 } })));
        FeedPack(IVTR_TYPE.IVTR_NORMAL_PACK, 32, new[] { 0, 1001, 0, 5, 0 });
        operation.SendMailBtn[0].SimulateClick();
        DlgMailEdit edit = Shown<DlgMailEdit>();
        edit._attachItem.GetComponent<DlgButton>().SimulateClick();
        DlgInventory bag = Shown<DlgInventory>();
        bag._tabView.SelectCell(2);
        bag._girdView.SelectCell(0, true);
        // Picking an item closes the bag and puts the item in the mail's slot.
        Assert.Null(Shown<DlgInventory>());
        edit._titleInput.value = "hello";
        edit._contentInput.value = "a letter";
        edit._sendBtn.SimulateClick();
        PlayerSendMail mail = Take<PlayerSendMail>();
        Assert.Equal(9001L, mail.receiver);
        Assert.Equal("hello", UEDataUtil.UnmarshalString(mail.title));
        Assert.Equal((int)IVTR_TYPE.IVTR_NORMAL_PACK, mail.location);
        // The stack at position 0 is attached whole: all 5.
        Assert.Equal(0, mail.attach_obj_pos);
        Assert.Equal(5, mail.attach_obj_num);

        Shown<DlgChatNormal>().GetDialog<DlgFriendOperation>().DeleteFriendBtn[0].SimulateClick();
        Assert.Equal(9001L, Take<DelFriend>().dst_roleid);
        Assert.NotNull(Shown<DlgChatFriend>());
    }

    // the server's team invite request (an RPC the client answers on the same object)
    Rpc Invite(long inviter, string name)
    {
        // The invite's answer comes back as the same RPC type, with its result filled, which is
        // why Take filters on 606.
        Rpc rqst = (Rpc)Protocol.Create(606);
        TeamInviteRqstReq arg = (TeamInviteRqstReq)rqst.GetArgument();
        arg.inviter_id = inviter;
        arg.name = new Octets(name);
        return rqst;
    }

    [Fact]
    public void TeamInviteAnsweredAndJoined()
    {
        Reply(Invite(9001, "Leader"));
        DlgMsgBox box = Shown<DlgMsgBox>();
        Assert.NotNull(box);
        Assert.Equal(string.Format(UEGlobal.GetString("TEAM_INVITE1"), "Leader", UEGlobal.GetHostPlayerName()), box._textLabel.text);
        box._okButton.SimulateClick();
        Rpc answer = Take<Rpc>(p => p.getProtocolType() == 606);
        // The answer is the response half of the RPC, not a new request.
        Assert.False(answer.IsRequest());
        Assert.Equal((int)NET_ERROR.ERR_SUCCESS, ((TeamInviteRqstRes)answer.GetResult()).retcode);

        // the server puts the host in the team: the team channel opens
        TeamJoinMember join = new TeamJoinMember();
        join.team_id = 77;
        join.member = new TeamMember();
        join.member.roleid = kHostId;
        join.member.name = new Octets("Host");
        Reply(join);
        Assert.NotNull(UEGlobal.GetHostPlayer().Team);
        Assert.True(UEGlobal.GetChatMan().SendMsg("team up", UENetDef.ChatChannel.TEAM));
        Assert.Equal((byte)UENetDef.ChatChannel.TEAM, Take<PublicChat>().channel);

        // in a team already: a second invite is refused without asking
        Reply(Invite(9002, "Another"));
        answer = Take<Rpc>(p => p.getProtocolType() == 606);
        Assert.Equal((int)NET_ERROR.ERR_TEAM_INVITE_FAILED, ((TeamInviteRqstRes)answer.GetResult()).retcode);
        // Refused without asking, so no invite is queued either.
        Assert.Empty(UEGlobal.GetTeamMan().Invites);

        // the team dismissed: the team channel closes and the next invite is asked again
        TeamLeave_Re gone = new TeamLeave_Re();
        gone.team_id = 77;
        gone.reason = (int)UENetDef.TeamLeaveReasonIndex.TLRI_TeamDiss;
        Reply(gone);
        // Leaving the team by dismissal closes the team channel again.
        Assert.False(UEGlobal.GetChatMan().SendMsg("team up", UENetDef.ChatChannel.TEAM));
        Reply(Invite(9003, "Third"));
        Assert.Equal(string.Format(UEGlobal.GetString("TEAM_INVITE1"), "Third", UEGlobal.GetHostPlayerName()), Shown<DlgMsgBox>()._textLabel.text);
    }

    static TeamMember Mate(long id, string name)
    {
        TeamMember m = new TeamMember();
        m.roleid = id;
        m.name = new Octets(name);
        return m;
    }

    [Fact]
    public void TeamPageOpensWithTheTeamAndTheLeaderActsOnIt()
    {
        // the target's menu asks to join their team
        UEGlobal.GetHostPlayer().UCSelectTarget(9001, false);
        UIManager.Instance.OpenDialog<DlgTargetMenu>(false)._teamApplyBtn.SimulateClick();
        Assert.Equal(9001L, Take<TeamApply>().dest_role_id);

        TeamListNotify list = new TeamListNotify();
        list.team_id = 77;
        list.leader_id = kHostId;
        list.members = new RpcDataVector<TeamMember>();
        list.members.Add(Mate(kHostId, "Host"));
        list.members.Add(Mate(9001, "Other"));
        Reply(list);
        DlgTeamMate page = Shown<DlgTeamMate>();
        Assert.Equal(2, page._memberList.GetCellCount());

        // a kick needs a member picked
        page._kickBtn.SimulateClick();
        // With no member picked, the kick sends nothing.
        Assert.True(NothingSent<TeamLeave>());
        page._memberList.SelectCell(1, true);
        page._kickBtn.SimulateClick();
        TeamLeave kick = Take<TeamLeave>();
        Assert.Equal(1, kick.reason);
        Assert.Equal(9001L, kick.dest_role_id);

        // someone asks to join: the leader's yes goes back on the request
        Rpc ask = (Rpc)Protocol.Create(605);
        TeamApplyRqstReq arg = (TeamApplyRqstReq)ask.GetArgument();
        arg.applyer_id = 9002;
        arg.name = new Octets("Newcomer");
        Reply(ask);
        Shown<DlgMsgBox>()._okButton.SimulateClick();
        Rpc answer = Take<Rpc>(p => p.getProtocolType() == 605);
        Assert.Equal((int)NET_ERROR.ERR_SUCCESS, ((TeamApplyRqstRes)answer.GetResult()).retcode);

        // the team gone, the page closes
        list.members.Clear();
        Reply(list);
        Assert.Null(Shown<DlgTeamMate>());
    }

    static LeagueMemberInfo Member(long id, string name, LEAGUE_CASTES caste)
    {
        LeagueMemberInfo m = new LeagueMemberInfo();
        m.roleid = id;
        m.name = new Octets(name);
        m.caste = (byte)caste;
        return m;
    }

    [Fact]
    public void LeagueOpensFromTheMenuAndListsItsMembers()
    {
        // the main menu asks for the host's league; with none the league button offers join or create
        UIManager.Instance.GetDialog<DlgMain>()._openMainButtons.SimulateClick();
        DlgMainMenu menu = UIManager.Instance.GetDialog<DlgMainMenu>();
        // Opening the main menu already asks for the league.
        Assert.Equal(kHostId, Take<LeagueGet>().roleid);
        menu.ButtonLeague.SimulateClick();
        Assert.NotNull(Shown<DlgLeagueJoinOrCreate>());
        UIManager.Instance.CloseDialog<DlgLeagueJoinOrCreate>();

        LeagueGet_Re re = new LeagueGet_Re();
        re.roleid = kHostId;
        re.league_info = new LeagueInfo();
        re.league_info.league_id = 5;
        re.league_info.name = new Octets("Guild");
        re.league_info.level = 2;
        re.league_info.members = new RpcDataVector<LeagueMemberInfo>();
        re.league_info.members.Add(Member(kHostId, "Host", LEAGUE_CASTES.CASTE_CHAIRMAN));
        Reply(re);
        // The reply alone sets the host's league id, before any page opens.
        Assert.Equal(5, UEGlobal.GetHostPlayer().GetLeagueID());

        // in the league: the league page shows it, and the member tab asks for the list
        menu.ButtonLeague.SimulateClick();
        DlgLeague page = UIManager.Instance.GetDialog<DlgLeague>();
        Assert.Equal("Guild", page._nameLabel.text);
        UIManager.Instance.GetDialog<DlgLeagueMain>()._gridViewTab.SelectCell(DlgLeagueMain.TAB_MEMBER, true);
        DlgLeagueMember members = Shown<DlgLeagueMember>();
        Assert.NotNull(members);
        // The member list is asked for from page 0.
        Assert.Equal(0u, Take<GetLeagueMemberInfo>().page);

        GetLeagueMemberInfo_Re list = new GetLeagueMemberInfo_Re();
        list.roleid = kHostId;
        list.page_total = 1;
        list.members = new RpcDataVector<LeagueMemberInfo>();
        list.members.Add(Member(kHostId, "Host", LEAGUE_CASTES.CASTE_CHAIRMAN));
        list.members.Add(Member(9001, "Other", LEAGUE_CASTES.CASTE_MEMBER));
        Reply(list);
        Assert.Equal(new[] { "Host " + UELeagueUtils.GetCasteName((byte)LEAGUE_CASTES.CASTE_CHAIRMAN), "Other " + UELeagueUtils.GetCasteName((byte)LEAGUE_CASTES.CASTE_MEMBER) }, Lines(members._memberList));
        // The member list also records each member's caste in the league's detail.
        Assert.Equal(LEAGUE_CASTES.CASTE_MEMBER, UEGlobal.GetHostLeague().GetDetail().GetCaste(9001));

        // the league channel is open now
        Assert.True(UEGlobal.GetChatMan().SendMsg("hello guild", UENetDef.ChatChannel.LEAGUE));
        Assert.Equal((byte)UENetDef.ChatChannel.LEAGUE, Take<PublicChat>().channel);
    }

    [Fact]
    public void LeaguePagesReachedFromTheLeagueAndTheirRequestsSent()
    {
        LeagueGet_Re re = new LeagueGet_Re();
        re.roleid = kHostId;
        re.league_info = new LeagueInfo();
        re.league_info.league_id = 5;
        re.league_info.name = new Octets("Guild");
        re.league_info.members = new RpcDataVector<LeagueMemberInfo>();
        re.league_info.members.Add(Member(kHostId, "Host", LEAGUE_CASTES.CASTE_CHAIRMAN));
        re.league_info.members.Add(Member(9001, "Other", LEAGUE_CASTES.CASTE_MEMBER));
        // Caste 1 holds right 1 and caste 4 holds none. The rights page draws its checks from
        // these.
        re.league_info.rights.Add(new LeagueRightsInfo { caste = 1, rights = 1 });
        re.league_info.rights.Add(new LeagueRightsInfo { caste = 4, rights = 0 });
        Reply(re);
        DlgLeagueMain main = UIManager.Instance.OpenDialog<DlgLeagueMain>(false);
        DlgLeague page = Shown<DlgLeague>();
        // Opening the league page sends an impeach query with option 0. It is taken here so the
        // page's later requests are read in order.
        Take<LeagueImpeachApply>(p => ((LeagueImpeachApply)p).option == 0);
        page._levelUpBtn.SimulateClick();
        Assert.Equal(kHostId, Take<LeagueUpgrade>().roleid);

        // the welfare page asks for the host's welfare, and its answer redraws it
        main._welfareBtn.SimulateClick();
        Assert.NotNull(Shown<DlgLeagueWelfare>());
        TakeCmd(145);
        // The reply marks the award as taken, and the welfare page redraws from that.
        Assert.Equal(0, Feed(new UEGSS2CGetLeagueSkillItemInfoRe { res = 1, caste = 1, caste_cur_day = 1, league_cur_day = 5 }));
        Assert.True(UEGlobal.GetSkillLeagueMan().HasGetLeagueAward);

        main._donationBtn.SimulateClick();
        // Before any donation each of the three counters reads 0.
        Assert.Equal(new[] { "0", "0", "0" }, Array.ConvertAll(Shown<DlgLeagueDonation>()._timesLabels, l => l.text));

        // the activities page shows the line a running activity is on
        main._activityBtn.SimulateClick();
        Take<GetLeagueActivity>();
        Reply(new GetLeagueActivity_Re { activity_type = 1, open_state = 1, line_id = 3 });
        Assert.Equal("3", main.GetDialog<DlgLeagueActivity>()._activityState.text);

        // a sacrifice made asks the altars again, and so does their refresh time passed
        main._sacrificeBtn.SimulateClick();
        // Opening asks for the altars (85). A sacrifice sends 86, and its result asks for the
        // altars again.
        TakeCmd(85);
        Shown<DlgLeagueSacrifice>()._sacrificeBtn.SimulateClick();
        TakeCmd(86);
        Feed(new UEGSS2CSacrifiteRe());
        TakeCmd(85);
        Feed(new UEGSS2CSacrifiteData { refresh_time = 1, altars = new[] { new UEGSS2CSacrifiteData.AltarData() } });
        // A refresh time of 1 passes within the 40 frames, and the altars are asked for once more.
        Frames(40);
        TakeCmd(85);
        main._warBtn.SimulateClick();
        Take<GetLeagueWarMapList>();

        // the rights page checks the shipped power (right 1) per caste; a member's check toggled is saved
        main._powerBtn.SimulateClick();
        DlgLeaguePower power = Shown<DlgLeaguePower>();
        DlgGridCell row = power._rightsList.GetCell(0);
        Assert.True(row.GetCellComponent<DlgCheckBox>(1).IsChecked());
        // Column 4 is caste 4's check. Ticking it gives caste 4 right 1, so both saved rights read
        // 1.
        row.GetCellComponent<DlgCheckBox>(4).SimulateClick();
        power._saveBtn.SimulateClick();
        Assert.Equal(new[] { 1, 1 }, Take<LeagueModifyRights>().rights.ConvertAll(r => r.rights));

        // a member picked on the member page is expelled
        main._gridViewTab.SelectCell(DlgLeagueMain.TAB_MEMBER, true);
        DlgLeagueMember members = Shown<DlgLeagueMember>();
        members._memberList.SelectCell(1, true);
        members._expelBtn.SimulateClick();
        Assert.Equal(9001L, Take<LeagueExpel>().target_player_id);
    }

    static AuctionDetail OnSale(long id, long seller, string name)
    {
        AuctionDetail d = new AuctionDetail();
        d.info = new AuctionInfo();
        d.info.auction_id = id;
        d.info.seller_id = seller;
        d.info.seller_name = new Octets(name);
        d.info.count = 1;
        d.info.price = 100;
        d.item_data = new Octets();
        return d;
    }

    [Fact]
    public void AuctionListShownAndBids()
    {
        UIManager.Instance.GetDialog<DlgMain>()._openMainButtons.SimulateClick();
        UIManager.Instance.GetDialog<DlgMainMenu>().ButtonAuction.SimulateClick();
        DlgAuctionMain auction = Shown<DlgAuctionMain>();
        Assert.NotNull(auction);
        Assert.Equal(0u, Take<AuctionListWithFilters>().begin);

        AuctionListWithFilters_Re list = new AuctionListWithFilters_Re();
        list.roleid = kHostId;
        list.total = 2;
        list.auction_details = new RpcDataVector<AuctionDetail>();
        list.auction_details.Add(OnSale(31, 9001, "Other"));
        list.auction_details.Add(OnSale(32, kHostId, "Host"));
        Reply(list);
        // A row reads as the seller, the count and the price, in the order the server gave.
        Assert.Equal(new[] { "Other 1 100", "Host 1 100" }, Lines(auction._auctionList));

        // the host's own auction is not bought
        auction.Bid(1);
        // Index 1 is the host's own auction, so no bid goes out.
        Assert.True(NothingSent<AuctionBid>());

        auction.Bid(0);
        Assert.Equal(31u, Take<AuctionBid>().auction_id);
        // refused (e.g. not enough money): the error shows and the auction stays
        AuctionBid_Re refused = new AuctionBid_Re();
        refused.retcode = (ushort)NET_ERROR.NETERR_FAIL;
        refused.info = list.auction_details[0].info;
        Assert.Equal(UEGlobal.GetNetErrorMsg(NET_ERROR.NETERR_FAIL), Notice(() => Reply(refused)));
        // A refused bid leaves both auctions listed.
        Assert.Equal(2, auction._auctionList.GetCellCount());

        AuctionBid_Re bought = new AuctionBid_Re();
        bought.roleid = kHostId;
        bought.info = list.auction_details[0].info;
        Reply(bought);
        // A bought auction leaves the list.
        Assert.Equal(new[] { "Host 1 100" }, Lines(auction._auctionList));

        // a search lists from the first auction whose name holds the text
        auction._searchBtn.SimulateClick();
        Shown<DlgAuctionSearch>()._nameInput.value = "herb";
        Shown<DlgAuctionSearch>()._searchBtn.SimulateClick();
        AuctionListWithFilters search = Take<AuctionListWithFilters>();
        Assert.Equal(0u, search.begin);
        // The name filter is read as UTF-8, unlike the chat and mail titles.
        Assert.Equal("herb", UEDataUtil.UnmarshalStringByUTF8(search.filter_namesubstr));
    }

    [Fact]
    public void ItemPutUpForAuctionAndTakenOffAgain()
    {
        Assert.True(UEGlobal.GetDataMan().Load(Templates(new COMMON_MATERIAL_ESSENCE { id = 1001, name = "Herb", item_prop = new ITEM_PROP { pile_num_max = 99 } })));
        FeedPack(IVTR_TYPE.IVTR_NORMAL_PACK, 32, new[] { 0, 1001, 0, 5, 0 });
        DlgAuctionMain auction = UIManager.Instance.OpenDialog<DlgAuctionMain>();
        // The sell tab asks for the host's own shop first.
        auction.SelectTabView(true);
        Take<AuctionOpenSelfShop>();
        auction._sellBtn.SimulateClick();
        DlgAuctionSell sell = Shown<DlgAuctionSell>();
        Assert.Equal(1, sell._itemList.GetCellCount());
        sell._itemList.SelectCell(0, true);
        DlgAuctionSellSetting setting = Shown<DlgAuctionSellSetting>();
        // The count starts at the whole stack the bag holds.
        Assert.Equal("5", setting._countInput.value);

        // more than the host holds is not put up
        setting._countInput.value = "6";
        setting._priceInput.value = "40";
        setting._sellBtn.SimulateClick();
        Assert.True(NothingSent<AuctionOpen>());
        setting._countInput.value = "2";
        setting._sellBtn.SimulateClick();
        AuctionOpen open = Take<AuctionOpen>();
        Assert.Equal(1001, open.info.item_id);
        Assert.Equal(2, open.info.count);
        Assert.Equal(40L, open.info.price);

        // the server's answer shows the auction on the sell tab; choosing it takes it off sale
        AuctionOpen_Re re = new AuctionOpen_Re();
        re.roleid = kHostId;
        re.auction_detail = OnSale(41, kHostId, "Host");
        Reply(re);
        Assert.Equal(1, auction._auctionList.GetCellCount());
        auction._auctionList.SelectCell(0, true);
        Assert.Equal(41u, Take<AuctionClose>().auction_id);
    }

    static PlatformMemberInfo Matched(long id, string name)
    {
        PlatformMemberInfo m = new PlatformMemberInfo();
        m.roleid = id;
        m.name = new Octets(name);
        m.accountid = new Octets();
        return m;
    }

    [Fact]
    public void TeamDungeonSignUpMatchedAndAccepted()
    {
        UETeamDungeonMan man = UEGlobal.GetTeamDungeonMan();
        man.DoRegister(1001);
        PlatformRegister sign = Take<PlatformRegister>();
        Assert.Equal(1001, sign.tid);
        // Team id 0: the host signs up alone.
        Assert.Equal(0L, sign.team_id);

        PlatformRegister_Re signed = new PlatformRegister_Re();
        signed.roleid = kHostId;
        signed.tid = 1001;
        signed.member_list = new RpcDataVector<PlatformMemberInfo>();
        Reply(signed);
        Assert.Equal(UETeamPlatformBaseMan.TeamPlatform_STATE.Registered, man.GetRegisterState(1001));

        // the main screen's match button shows the sign-ups waiting
        UIManager.Instance.GetDialog<DlgMain>().TeamMatchBtn.SimulateClick();
        // A waiting row ends with the sign-up's state.
        Assert.EndsWith(" " + UETeamPlatformBaseMan.TeamPlatform_STATE.Registered, Assert.Single(Lines(UIManager.Instance.GetDialog<DlgTeamWaiting>()._registerList)));

        PlatformTeamInvite matched = new PlatformTeamInvite();
        matched.roleid = kHostId;
        matched.tid = 1001;
        matched.wait_team_id = 55;
        matched.timeout = 30;
        matched.member_list = new RpcDataVector<PlatformMemberInfo>();
        matched.member_list.Add(Matched(kHostId, "Host"));
        matched.member_list.Add(Matched(9001, "Other"));
        Reply(matched);
        DlgTeamMatch match = Shown<DlgTeamMatch>();
        Assert.NotNull(match);
        Assert.True(match._agreeBtn.IsShow());
        // The second member row reads as the name, then 0.
        Assert.Equal("Other 0", Lines(match._memberList)[1]);

        match._agreeBtn.SimulateClick();
        PlatformTeamInvite_Re answer = Take<PlatformTeamInvite_Re>();
        // Retcode 0 is the agreement. The wait team id ties the answer to the match.
        Assert.Equal(0, answer.retcode);
        Assert.Equal(55L, answer.wait_team_id);
    }

    [Fact]
    public void LeagueJoinedFromTheListAndABadNameIsNotCreated()
    {
        UIManager.Instance.GetDialog<DlgMain>()._openMainButtons.SimulateClick();
        UIManager.Instance.GetDialog<DlgMainMenu>().ButtonLeague.SimulateClick();
        DlgLeagueJoinOrCreate choose = UIManager.Instance.GetDialog<DlgLeagueJoinOrCreate>();
        choose._joinBtn.SimulateClick();
        // The league list is asked for from page 0.
        Assert.Equal(0u, Take<GetLeagueBasicInfoList>().page_num);

        // no league on the server: told so, nothing listed
        GetLeagueBasicInfoList_Re none = new GetLeagueBasicInfoList_Re();
        none.leagues = new RpcDataVector<LeagueBasicInfo>();
        // An empty league list shows a notice instead of the join page.
        Assert.Equal(UEGlobal.GetString("LEAGUE_NONE"), Notice(() => Reply(none)));

        GetLeagueBasicInfoList_Re page = new GetLeagueBasicInfoList_Re();
        page.roleid = kHostId;
        page.page_total = 1;
        page.leagues = new RpcDataVector<LeagueBasicInfo>();
        LeagueBasicInfo guild = new LeagueBasicInfo();
        guild.league_id = 6;
        guild.name = new Octets("Guild");
        guild.member_count = 3;
        page.leagues.Add(guild);
        Reply(page);
        DlgLeagueJoin join = Shown<DlgLeagueJoin>();
        Assert.NotNull(join);
        Assert.Equal(new[] { "Guild 0 3" }, Lines(join._leagueList));
        join.Apply(0);
        Assert.Equal(6L, Take<ApplyJoinLeague>().league_id);

        // a league name with a bad word is refused before anything goes out
        UEGlobal.GetGame().LstBadNames.Add("boss");
        DlgLeagueCreate create = UIManager.Instance.OpenDialog<DlgLeagueCreate>(false);
        create._nameInput.value = "thebossclub";
        // The name is refused because it contains a bad name as a substring: "thebossclub" holds
        // "boss".
        Assert.Equal(UEGlobal.GetString("INVALID_NAME"), Notice(() => create._createBtn.SimulateClick()));
        Assert.True(NothingSent<CreateLeague>());
        create._nameInput.value = "Heroes";
        create._createBtn.SimulateClick();
        Assert.Equal("Heroes", UEDataUtil.UnmarshalString(Take<CreateLeague>().league_name));
    }

    [Fact]
    public void BlacklistedFriendIsDroppedAndTheirInviteIgnored()
    {
        AddFriend_Re friend = new AddFriend_Re();
        friend.friendinfo = new FriendInfo();
        friend.friendinfo.roleid = 9003;
        friend.friendinfo.name = new Octets("Pest");
        Reply(friend);
        Assert.True(UEGlobal.GetFriendMan().isFriend(9003));

        UEC2SDlv.AddToBlackList(9003);
        Assert.Equal(9003L, Take<GNET.AddToBlackList>().dst_roleid);
        AddToBlackList_Re re = new AddToBlackList_Re();
        re.blackinfo = new BlackInfo();
        re.blackinfo.roleid = 9003;
        re.blackinfo.name = new Octets("Pest");
        Reply(re);
        Assert.True(UEGlobal.IsInBlackList(9003));
        // Blacklisting a friend also takes them off the friend list.
        Assert.False(UEGlobal.GetFriendMan().isFriend(9003));

        // their team invite is neither shown nor answered
        Reply(Invite(9003, "Pest"));
        Assert.Null(UIManager.Instance.GetDialog<DlgMsgBox>());
        // Any RPC at all would count as an answer, so the check covers every type.
        Assert.True(NothingSent<Rpc>());
    }
}
