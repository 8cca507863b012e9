using System;
using System.IO;
using UnityEngine;
using BelraVex;
using GNET;
using GNET.Common;
using Xunit;

// The start (UEMainFrame on "MainFramework") run by the stand-in engine up to the login screen.
public class LoginTests : IDisposable
{
    const float kFrame = 1f / 30f;

    readonly string mData;
    readonly RES_LOAD_TYPE mLoadType;
    GameObject mMain;

    public LoginTests()
    {
        string root = AppContext.BaseDirectory;
        while (root != null && !File.Exists(Path.Combine(root, "Game.sln"))) root = Path.GetDirectoryName(root);
        Assert.NotNull(root);
        mData = Path.Combine(Path.GetTempPath(), "LoginTests", Guid.NewGuid().ToString("N"));
        EngineLoop.Initialize(Path.Combine(root, "Assets"), mData);
        // The shipped settings file, as the player puts it into a fresh data folder.
        Directory.CreateDirectory(mData);
        File.Copy(Path.Combine(Application.streamingAssetsPath, "debugconf.txt"), Path.Combine(mData, "debugconf.txt"));
        // The settings path is fixed once a process; earlier tests used other data folders.
        UEPlatform.Platform.DEBUG_CONFIG_FILE = Path.Combine(mData, "debugconf.txt");
        mLoadType = UEPlatform.Platform.CurResLoadType;
    }

    public void Dispose()
    {
        if (mMain != null) UnityEngine.Object.Destroy(mMain);
        UIManager.Instance.CloseAllDialogBut(null);
        EngineLoop.RunFrame(kFrame);
        // The start set up the resource manager; other tests load without it.
        BelraVexRoot.Release();
        UEPlatform.Platform.CurResLoadType = mLoadType;
        try { Directory.Delete(mData, true); } catch (IOException) { }
    }

    DlgLogin StartToLogin()
    {
        mMain = new GameObject("MainFramework");
        mMain.AddComponent<UEMainFrame>();
        for (int i = 0; i < 600; i++)
        {
            EngineLoop.RunFrame(kFrame);
            DlgLogin dlg = UIManager.Instance.GetDialog<DlgLogin>();
            if (dlg != null && dlg.IsShow()) return dlg;
        }
        return null;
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
        DlgLogin dlg = StartToLogin();
        Assert.NotNull(dlg);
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
}
