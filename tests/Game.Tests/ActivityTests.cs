using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using BelraVex;
using GameServer;
using GNET;
using GNET.Common;
using Xunit;

public class ActivityTests : IDisposable
{
    const float kFrame = 1f / 30f;

    readonly string mData;
    readonly RES_LOAD_TYPE mLoadType;
    GameObject mMain;
    LinkServer mServer;
    readonly ConcurrentQueue<string> mLog = new ConcurrentQueue<string>();

    public ActivityTests()
    {
        string root = AppContext.BaseDirectory;
        while (root != null && !File.Exists(Path.Combine(root, "Game.sln"))) root = Path.GetDirectoryName(root);
        mData = Path.Combine(Path.GetTempPath(), "ActivityTests", Guid.NewGuid().ToString("N"));
        EngineLoop.Initialize(Path.Combine(root, "Assets"), mData);
        Directory.CreateDirectory(mData);
        File.Copy(Path.Combine(Application.streamingAssetsPath, "debugconf.txt"), Path.Combine(mData, "debugconf.txt"));
        UEPlatform.Platform.DEBUG_CONFIG_FILE = Path.Combine(mData, "debugconf.txt");
        mLoadType = UEPlatform.Platform.CurResLoadType;
    }

    public void Dispose()
    {
        UESession sess = UEGlobal.GetSession();
        if (sess != null) sess.Close();
        if (mMain != null) UnityEngine.Object.Destroy(mMain);
        UIManager.Instance.CloseAllDialogBut(null);
        EngineLoop.RunFrame(kFrame);
        BelraVexRoot.Release();
        UEPlatform.Platform.CurResLoadType = mLoadType;
        if (mServer != null) mServer.Stop();
        try { Directory.Delete(mData, true); } catch (IOException) { }
    }

    bool RunUntil(Func<bool> done, int frames = 600)
    {
        for (int i = 0; i < frames; i++)
        {
            EngineLoop.RunFrame(kFrame);
            if (done()) return true;
            System.Threading.Thread.Sleep(2);
        }
        return false;
    }

    // Start, log in to a server stand-in of our own and enter the world with a role it holds.
    void EnterWorld()
    {
        mServer = new LinkServer(0, null);
        mServer.Log = s => mLog.Enqueue(s);
        int port = mServer.Start();
        mServer.Roles.Create("socialb", "Hero", 0, 1, LinkServer.START_WORLD);
        mMain = new GameObject("MainFramework");
        mMain.AddComponent<UEMainFrame>();
        DlgLogin login = null;
        Assert.True(RunUntil(() => (login = UIManager.Instance.GetDialog<DlgLogin>()) != null && login.IsShow()));
        // the server chosen as DlgServerSelect chooses it
        UEGlobal.GetServerListMan().SetSelectID(0, 0);
        Assert.True(UEGlobal.GetServerListMan().GetSelectServer().SetPorts(port.ToString()));
        login._account.value = "socialb";
        login._password.value = "pw";
        login._loginButton.SimulateClick();
        DlgSelectRole select = null;
        Assert.True(RunUntil(() => (select = UIManager.Instance.GetDialog<DlgSelectRole>()) != null && select.IsShow()), string.Join("\n", mLog));
        select._enterGame.SimulateClick();
        Assert.True(RunUntil(() => UIManager.Instance.GetDialog<DlgMain>() != null && UEGlobal.GetSession().IsSessionGameState()), string.Join("\n", mLog));
    }

    [Fact]
    public void Experiment()
    {
        EnterWorld();
        UEC2SCmd.GetHouseInfo(1, 2);
        Assert.True(RunUntil(() => string.Join("\n", mLog).Contains("game command 302"), 100), string.Join("\n", mLog));
    }
}
