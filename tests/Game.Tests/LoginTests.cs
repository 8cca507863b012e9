using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using GameServer;
using GNET;
using GNET.Common;
using GNET.Rpcdata;
using Xunit;

// The start (UEMainFrame on "MainFramework") run by the stand-in engine, and the login against the
// game-server stand-in run in this process on a free loopback port: GLinkClient, UESession and
// UEPrtclLogin from the challenge to the main screen and back.
public class LoginTests : TestGame
{
    readonly UEServerInfo mSelectInfo;
    readonly List<NetRoleInfo> mRoleInfos;
    readonly bool mForceNoSDK = UEPlatform.Platform.ForceNoSDK;
    readonly string mSdkAccount = Environment.GetEnvironmentVariable(AndroidSdkBridge.ACCOUNT_VARIABLE);
    // The link client (one a process) keeps the last login answer, which keys the next SDK link.
    static readonly System.Reflection.FieldInfo msAnswer = typeof(GLinkClient).GetField("_nonce", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
    readonly Octets mAnswer;

    public LoginTests()
    {
        mAnswer = (Octets)msAnswer.GetValue(GLinkClient.GetInstance());
        // The login stage outlives a game object: its server choice and role list are put back.
        mSelectInfo = UELogin.Get().ServerListMan.SelectInfo;
        mRoleInfos = new List<NetRoleInfo>(UELogin.Get().GetRoleInfos());
        // As a fresh process has them: no role listed, no login answer yet.
        UELogin.Get().ClearRoleInfo();
        msAnswer.SetValue(GLinkClient.GetInstance(), new Octets());
    }

    public override void Dispose()
    {
        base.Dispose();
        UEPlatform.Platform.ForceNoSDK = mForceNoSDK;
        Environment.SetEnvironmentVariable(AndroidSdkBridge.ACCOUNT_VARIABLE, mSdkAccount);
        msAnswer.SetValue(GLinkClient.GetInstance(), mAnswer);
        UELogin.Get().ServerListMan.SelectInfo = mSelectInfo;
        UELogin.Get().ClearRoleInfo();
        foreach (NetRoleInfo role in mRoleInfos) UELogin.Get().AddRole(role, true);
    }

    // Start and pick the server: a first start has no server saved, so the list is open, and
    // closing it picks the first server of the zone shown (the shipped list's only one, here
    // pointed at the stand-in's port).
    DlgLogin StartAndPickServer()
    {
        DlgLogin dlg = StartToLogin();
        Assert.NotNull(dlg);
        DlgServerSelect servers = Shown<DlgServerSelect>();
        Assert.NotNull(servers);
        servers.CloseButton.SimulateClick();
        UEServerInfo server = UEGlobal.GetServerListMan().SelectInfo;
        Assert.NotNull(server);
        Assert.Equal("127.0.0.1", server.ServerAddress);
        server.SetPorts(mPort.ToString());
        return dlg;
    }

    // The server stand-in started again on the port the client is pointed at.
    void RestartServer()
    {
        mServer = new LinkServer((ushort)mPort, null);
        mServer.Log = s => mLog.Enqueue(s);
        mServer.Start();
        UEGlobal.GetServerListMan().SelectInfo.SetPorts(mPort.ToString());
    }

    void Login(string account, string password)
    {
        DlgLogin dlg = StartAndPickServer();
        dlg._account.value = account;
        dlg._password.value = password;
        dlg._loginButton.SimulateClick();
    }

    // Logs in to the role list of an account holding one role, and enters the world with it.
    NetRoleInfo EnterWorld()
    {
        StartServer();
        NetRoleInfo role = mServer.Roles.Create("ann", "Mira", 1, 3, LinkServer.START_WORLD);
        role.level = 7;
        Login("ann", "pw");
        Assert.True(RunUntil(() => Shown<DlgSelectRole>() != null));
        Shown<DlgSelectRole>()._enterGame.SimulateClick();
        Assert.True(RunUntil(() => Shown<DlgMain>() != null && UEGlobal.GetHostPlayer() != null && UEGlobal.GetHostPlayer().Name.Length > 0));
        return role;
    }

    [Fact]
    public void StartShowsTheLoginScreen()
    {
        DlgLogin dlg = StartToLogin();
        Assert.NotNull(dlg);
        Assert.True(dlg.IsShow());
    }

    [Fact]
    public void EmptyPasswordIsRefusedWithAMessageAndNoConnection()
    {
        StartServer();
        DlgLogin dlg = StartAndPickServer();
        Assert.False(UEGlobal.IsUseChannelSDK());
        UESession sess = UEGlobal.GetSession();
        Octets account = sess.AccountName;
        Assert.Null(UIManager.Instance.GetDialog<DlgMsgBox>());

        dlg._account.value = "player";
        dlg._password.value = "";
        dlg._loginButton.SimulateClick();
        for (int i = 0; i < 5; i++) EngineLoop.RunFrame(kFrame);

        DlgMsgBox box = UIManager.Instance.GetDialog<DlgMsgBox>();
        Assert.NotNull(box);
        Assert.True(box.IsShow());
        string text = UEGlobal.GetString("USER_PASSWORD_EMPTY");
        Assert.False(string.IsNullOrEmpty(text));
        Assert.Equal(text, box._textLabel.text);
        // Nothing was sent: the session keeps its account and the link stays closed.
        Assert.Same(account, sess.AccountName);
        Assert.Equal(GLinkClient.LinkState.CLOSED, sess.NetManager.linkState);
        Assert.True(dlg.IsShow());
    }

    [Fact]
    public void LoginShowsTheAccountsRoles()
    {
        StartServer();
        mServer.Roles.Create("ann", "Mira", 1, 3, LinkServer.START_WORLD);
        Login("ann", "pw");

        Assert.True(RunUntil(() => Shown<DlgSelectRole>() != null));
        Assert.Equal(GLinkClient.LinkState.KEEPING, UEGlobal.GetSession().NetManager.linkState);
        Assert.Equal("ann", UEGlobal.GetSession().AccountName.getString());
        Assert.Equal("Mira", Shown<DlgSelectRole>()._roleName.text);
        // the role's row shows its name and level
        Assert.StartsWith("Mira ", Shown<DlgSelectRole>()._roleList.GetCell(0).GetComponentInChildren<UILabel>(true).text);
        Assert.Null(Shown<DlgLogin>());
        Assert.True(Shown<DlgSelectRole>()._createRole.IsShow());

        // an account holds at most four roles: the fourth listed, no creation is offered
        for (int i = 0; i < UEUtility.MAX_ROLE_NUM - 1; i++) UELogin.Get().AddRole(mServer.Roles.Create("ann", "Role" + i, 1, 3, LinkServer.START_WORLD), true);
        Shown<DlgSelectRole>().RefreshRoles();
        Assert.False(Shown<DlgSelectRole>()._createRole.IsShow());
    }

    [Fact]
    public void WrongPasswordIsRefusedByTheServer()
    {
        StartServer(new Dictionary<string, string> { { "ann", "secret" } });
        Login("ann", "guess");

        Assert.True(RunUntil(() => Shown<DlgFailedToLogin>() != null));
        Assert.Null(Shown<DlgSelectRole>());
        Assert.Null(Shown<DlgCreateRole>());
        // refused, not lost: the box offers only the way back to login
        DlgFailedToLogin box = Shown<DlgFailedToLogin>();
        Assert.Equal(DlgFailedToLogin.RECONNET_STATE.BACK_TO_LOGIN, box.State);
        Assert.False(box._reconnectBtn.IsShow());
        Assert.True(box._backToLoginBtn.IsShow());
    }

    [Fact]
    public void ARefusedConnectLetsTheNextLoginConnect()
    {
        // nothing listens on the port at the first try
        StartServer();
        mServer.Stop();
        Login("ann", "pw");
        DlgFailedToLogin box = null;
        Assert.True(RunUntil(() => (box = Shown<DlgFailedToLogin>()) != null, 1000), Log());
        Assert.Equal(GLinkClient.LinkState.CLOSED, UEGlobal.GetSession().NetManager.linkState);
        box._backToLoginBtn.SimulateClick();
        DlgLogin dlg = null;
        Assert.True(RunUntil(() => (dlg = Shown<DlgLogin>()) != null));

        RestartServer();
        dlg._loginButton.SimulateClick();
        Assert.True(RunUntil(() => Shown<DlgCreateRole>() != null), Log());
    }

    [Fact]
    public void TheQueuePlaceShowsWhileTheLoginWaits()
    {
        Assert.NotNull(StartToLogin());
        UELogin.Get().StartLoginWait();
        QueueInfo queue = new QueueInfo();
        queue.index = 12;
        queue.vip_queue = 1;
        Reply(queue);

        DlgWaitingForLogin wait = Shown<DlgWaitingForLogin>();
        Assert.Equal("12", wait._queueIndex.text);
        Assert.True(wait._vipQueue.activeSelf);
        UELogin.Get().EndLoginWait();
        Assert.Null(Shown<DlgWaitingForLogin>());
    }

    [Fact]
    public void TheRandomNameIsAGoodNameTheServerCreates()
    {
        StartServer();
        Login("bob", "pw");
        DlgCreateRole create = null;
        Assert.True(RunUntil(() => (create = Shown<DlgCreateRole>()) != null));
        // every first part but one is a bad name
        string[] firsts = File.ReadAllLines(Path.Combine(Root, "Assets", "Resources", "Config", "Language", "random_name_first.txt"));
        UEGlobal.GetGame().LstBadNames.AddRange(Array.FindAll(firsts, f => f != "Zan"));

        create._randomNameBtn.SimulateClick();
        string name = create._nameInput.value;
        Assert.StartsWith("Zan", name);
        Assert.InRange(name.Length, 2, UEDistrictConf.GetMaxNameLen());
        create._createBtn.SimulateClick();
        Assert.True(RunUntil(() => UEGlobal.GetGameRun().SelRoleInfo != null));
        Assert.Equal(name, Assert.Single(mServer.Roles.GetRoles("bob")).name.getString());
    }

    [Fact]
    public void AfterADeleteOrAnUndoTheListShowsTheRoleActedOn()
    {
        StartServer();
        NetRoleInfo mira = mServer.Roles.Create("ann", "Mira", 1, 3, LinkServer.START_WORLD);
        NetRoleInfo tess = mServer.Roles.Create("ann", "Tess", 1, 3, LinkServer.START_WORLD);
        Login("ann", "pw");
        DlgSelectRole select = null;
        Assert.True(RunUntil(() => (select = Shown<DlgSelectRole>()) != null));
        // Tess last played
        PlayerPrefs.SetString(DlgSelectRole.SELECTED_ROLE_KEY, tess.id.ToString());
        select.SelectRole(UELogin.Get().GetRoleInfos().FindIndex(r => r.id == mira.id));

        select._deleteRole.SimulateClick();
        Shown<DlgMsgBox>()._okButton.SimulateClick();
        Assert.True(RunUntil(() => UELogin.Get().GetRoleInfo(mira.id).delete_time > 0 && Shown<DlgSelectRole>() != null));
        Assert.Equal("Mira", Shown<DlgSelectRole>()._roleName.text);

        Shown<DlgSelectRole>()._undoDelete.SimulateClick();
        Assert.True(RunUntil(() => UELogin.Get().GetRoleInfo(mira.id).delete_time == 0 && Shown<DlgSelectRole>() != null));
        Assert.Equal("Mira", Shown<DlgSelectRole>()._roleName.text);
    }

    [Fact]
    public void SdkSignInLogsInTheSdkAccount()
    {
        string conf = Path.Combine(mData, "debugconf.txt");
        File.WriteAllText(conf, File.ReadAllText(conf).Replace("ForceNoSDK:true", "ForceNoSDK:false"));
        Environment.SetEnvironmentVariable(AndroidSdkBridge.ACCOUNT_VARIABLE, "sdkuser");
        StartServer();
        mServer.Roles.Create("sdkuser", "Mira", 1, 3, LinkServer.START_WORLD);
        DlgLogin dlg = StartAndPickServer();
        Assert.True(UEGlobal.IsUseChannelSDK());
        // The login screen signs in with the SDK by itself; the button then logs in the link.
        Assert.True(RunUntil(() => SDKMan.GetInstance().IsLoginSucced()));
        dlg._loginButton.SimulateClick();

        Assert.True(RunUntil(() => Shown<DlgSelectRole>() != null));
        Assert.Equal("Mira", Shown<DlgSelectRole>()._roleName.text);
    }

    [Fact]
    public void SdkLogoutFromTheSettingsPageGoesBackToLoginAndLogsInAgain()
    {
        string conf = Path.Combine(mData, "debugconf.txt");
        File.WriteAllText(conf, File.ReadAllText(conf).Replace("ForceNoSDK:true", "ForceNoSDK:false"));
        Environment.SetEnvironmentVariable(AndroidSdkBridge.ACCOUNT_VARIABLE, "sdkuser");
        StartServer();
        mServer.Roles.Create("sdkuser", "Mira", 1, 3, LinkServer.START_WORLD);
        DlgLogin dlg = StartAndPickServer();
        Assert.True(RunUntil(() => SDKMan.GetInstance().IsLoginSucced()));
        dlg._loginButton.SimulateClick();
        Assert.True(RunUntil(() => Shown<DlgSelectRole>() != null));
        Shown<DlgSelectRole>()._enterGame.SimulateClick();
        Assert.True(RunUntil(() => Shown<DlgMain>() != null && UEGlobal.GetSession().IsSessionGameState()));

        // the host portrait opens the character pages; their settings tab holds the logout
        UIManager.Instance.GetDialog<DlgHostPlayer>()._prof.SimulateClick();
        Shown<DlgHostMain>().TabSelect((int)DlgHostMain.HostTabType.GameSetting);
        Shown<DlgPushSetting>().BtnLogout.SimulateClick();
        Assert.True(RunUntil(() => (dlg = Shown<DlgLogin>()) != null));
        Assert.Null(Shown<DlgMain>());
        Assert.Equal(GLinkClient.LinkState.CLOSED, UEGlobal.GetSession().NetManager.linkState);

        // the SDK signs in again by itself; the button logs the link in (closing the link closed
        // the in-process server's too)
        RestartServer();
        mServer.Roles.Create("sdkuser", "Mira", 1, 3, LinkServer.START_WORLD);
        Assert.True(RunUntil(() => SDKMan.GetInstance().IsLoginSucced()));
        dlg._loginButton.SimulateClick();
        Assert.True(RunUntil(() => Shown<DlgSelectRole>() != null), Log());
        Assert.Equal("Mira", Shown<DlgSelectRole>()._roleName.text);
    }

    [Fact]
    public void AnAccountWithoutRolesCreatesOneAndItIsSelected()
    {
        StartServer();
        Login("bob", "pw");
        Assert.True(RunUntil(() => Shown<DlgCreateRole>() != null));

        DlgCreateRole create = Shown<DlgCreateRole>();
        create._nameInput.value = "Hero";
        create._createBtn.SimulateClick();
        Assert.True(RunUntil(() => UEGlobal.GetGameRun().SelRoleInfo != null));

        NetRoleInfo role = Assert.Single(mServer.Roles.GetRoles("bob"));
        Assert.Equal("Hero", role.name.getString());
        Assert.Equal(create._profName.text, ((PROFESSION_TYPE)role.prof).ToString());
        Assert.NotNull(UELogin.Get().GetRoleInfo(role.id));
        Assert.Equal(role.id, UEGlobal.GetGameRun().SelRoleInfo.id);
    }

    [Fact]
    public void SelectedRoleEntersTheWorldAsTheServerSays()
    {
        NetRoleInfo role = EnterWorld();

        Assert.Equal(UEMainFrame.CLIENT_STATE.GAMEGAME, UEMainFrame.Get().ClientState);
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        Assert.Equal(role.id, host.CID);
        Assert.Equal("Mira", host.Name);
        Assert.Equal(7, host.Level);
        Assert.Equal(3, host.Profession);
        Assert.Null(Shown<DlgSelectRole>());
        // the loading screen goes after its delay, letting the host into the world
        Assert.True(RunUntil(() => UIManager.Instance.GetDialog<DlgLoading>() == null));
    }

    [Fact]
    public void TheMapListsTheServersLinesAndARowChangesLine()
    {
        NetRoleInfo role = EnterWorld();
        DlgMap map = UEGlobal.GetUIMan().OpenDialog<DlgMap>(false);
        Assert.True(RunUntil(() => map.GetLines().Count == 1), Log());
        Assert.Equal(LinkServer.DEFAULT_LINE, map.GetLines()[0].line_id);
        Assert.Equal(LinkServer.DEFAULT_LINE.ToString(), map._lineList.GetCell(0).GetComponent<UILabel>().text);

        map._lineList.SelectCell(0);
        // the change is pending until the server puts the host on the line
        Assert.True(UEGlobal.GetServerListMan().ChangeLine);
        Assert.True(RunUntil(() => !UEGlobal.GetServerListMan().ChangeLine), Log());
        Assert.Contains("role " + role.id + " changes to line " + LinkServer.DEFAULT_LINE, mLog);
        Assert.Equal(LinkServer.DEFAULT_LINE, UEGlobal.GetServerListMan().CurLineID);

        // a line the server refuses: no change is pending after the refusal, so a half logout
        // goes back to the roles
        UEGlobal.GetHostPlayer().ChangeLine(LinkServer.DEFAULT_LINE + 1);
        Assert.True(RunUntil(() => !UEGlobal.GetServerListMan().ChangeLine), Log());
        UEGlobal.LogOut(UENetDef.LOGOUT_TYPE.LOGOUT_HALF, false);
        Assert.True(RunUntil(() => Shown<DlgSelectRole>() != null), Log());
    }

    [Fact]
    public void LogoutGoesBackToTheRolesAndThenToTheLoginScreen()
    {
        NetRoleInfo role = EnterWorld();

        UEMainFrame.Get().LogoutGame(UEMainFrame.LOGOUT_TYPE.RESELROLE);
        Assert.True(RunUntil(() => Shown<DlgSelectRole>() != null && UELogin.Get().GetRoleInfo(role.id) != null));
        Assert.Null(Shown<DlgMain>());
        Assert.Null(UEGlobal.GetHostPlayer());
        Assert.Equal(UEMainFrame.CLIENT_STATE.GAMELOGIN, UEMainFrame.Get().ClientState);

        UEMainFrame.Get().LogoutGame(UEMainFrame.LOGOUT_TYPE.BACKLOGIN);
        Assert.True(RunUntil(() => Shown<DlgLogin>() != null));
        Assert.Null(Shown<DlgSelectRole>());
        Assert.Equal(GLinkClient.LinkState.CLOSED, UEGlobal.GetSession().NetManager.linkState);
    }
}
