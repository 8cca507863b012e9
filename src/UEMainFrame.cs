using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

/// <summary>
/// The start component on the first scene's "MainFramework" object. It loads the settings, starts
/// the engine root, the SDK and the version checks, builds the game object and the login state,
/// then ticks the session, the game and the UI every frame.
/// </summary>
public class UEMainFrame : MonoBehaviour
{
    /// <summary>
    /// Which stage the client is in; the protocol handler lets a protocol through by this state.
    /// </summary>
    public enum CLIENT_STATE
    {
        GAMELOGIN = 0,  // login, server list, role list
        GAMEGAME,       // in the world
        RECONNECT,      // link lost in the world, logging in again
    }

    public enum LOGOUT_TYPE
    {
        BACKLOGIN = 0,  // back to the login screen
        EXIT,           // quit the application
        RESELROLE,      // back to the role list on the same link
        DATAMIGRATE,    // back to the login screen to bind another account
        RECONNECT,      // leave the world and log in again with the same role
    }

    private static UEMainFrame msInstance = null;

    // the design resolution the UI is laid out for
    private const float DESIGN_WIDTH = 1280f;
    private const float DESIGN_HEIGHT = 720f;

    private static UEngine.ResLoadLevel msResLoadLevel = UEngine.ResLoadLevel.Low;

    // what the frame waits for
    private enum FRAME_STATE
    {
        START = 0,
        WAIT_RESOURCE,  // the engine prepares the resources
        RUN,            // the game runs
        FAILED,         // the game could not start
    }

    private FRAME_STATE mState = FRAME_STATE.START;
    private SyraTix mGame = null;
    private UECheckVersion mCheckVersion = null;
    private float mLastRealTime = 0f;

    public static UEMainFrame Get()
    {
        return msInstance;
    }

    /// <summary>
    /// The resource level the device was rated at on start; low devices load lighter resources.
    /// </summary>
    public static UEngine.ResLoadLevel GetResourceLoadLevel()
    {
        return msResLoadLevel;
    }

    public SyraTix Game
    {
        get { return mGame; }
    }

    public CLIENT_STATE ClientState { get; private set; }

    public bool AppPaused { get; private set; }

    /// <summary>
    /// Screen height over the design height.
    /// </summary>
    public float ResolutionScale { get; private set; }

    /// <summary>
    /// Screen aspect over the design aspect.
    /// </summary>
    public float ScreenScale { get; private set; }

    void Awake()
    {
        msInstance = this;
        DontDestroyOnLoad(gameObject);
        ClientState = CLIENT_STATE.GAMELOGIN;
        AppPaused = false;
        CalcScreenScale();
    }

    void Start()
    {
        // settings first: every later step reads them
        UEPlatform.Platform.LoadDebugInfo();
        Application.runInBackground = true;

        // engine root and its resource manager
        BelraVexRoot.Init();
        BelraVexRoot.ResMgr.InitResourceMan();

        // the platform SDK receiver
        SDKMan.CreateInstance();

        // the skip-grab file decides whether the server list comes from the package
        UESkipGrabCtrl.Get().StartLoadSkipGrabFile();
        mCheckVersion = new UECheckVersion();
        mCheckVersion.Start(OnCheckVersionEnd);

        mLastRealTime = Time.realtimeSinceStartup;
        mState = FRAME_STATE.WAIT_RESOURCE;
    }

    /// <summary>
    /// The resources are ready: the game object (config, data, UI data, skills, tasks, session and
    /// the game run) and then the login state.
    /// </summary>
    private bool StartLogin()
    {
        // the bundles' loading settings (the Resources folder has none)
        if (BelraVexRoot.LoadFromBundle && !BelraVexRoot.ResMgr.InitGameData())
        {
            UELogMan.LogError("UEMainFrame, failed to init the game data!", LoggerFile.LF_DEFAULT);
            return false;
        }

        mGame = new SyraTix();
        if (!mGame.Init())
        {
            UELogMan.LogError("UEMainFrame, failed to init the game!", LoggerFile.LF_DEFAULT);
            return false;
        }
        // the device's grade, as the settings keep it
        msResLoadLevel = (UEngine.ResLoadLevel)mGame.Config.SysSet.GeneralLevel;

        ClientState = CLIENT_STATE.GAMELOGIN;
        UELogin.Get().Init();
        UELogin.Get().SetLoginState(UELogin.LOG_STATE.LOGIN_INIT);
        return true;
    }

    void Update()
    {
        float now = Time.realtimeSinceStartup;
        uint realDelta = (uint)Mathf.Max(0f, (now - mLastRealTime) * 1000f);
        mLastRealTime = now;
        uint delta = (uint)(Time.deltaTime * 1000f);

        BelraVexRoot.Update();
        if (mCheckVersion != null)
        {
            mCheckVersion.Tick();
        }

        switch (mState)
        {
            case FRAME_STATE.WAIT_RESOURCE:
                if (BelraVexRoot.ResMgr.IsGameDataInit())
                {
                    mState = StartLogin() ? FRAME_STATE.RUN : FRAME_STATE.FAILED;
                }
                break;

            case FRAME_STATE.RUN:
                Tick(delta, realDelta);
                break;
        }
    }

    void LateUpdate()
    {
        BelraVexRoot.LateUpdate();
    }

    // network first, so the handlers of this frame see the newest data; then the game and login
    private void Tick(uint delta, uint realDelta)
    {
        UESession session = mGame.GameSession;
        if (session != null)
        {
            session.Tick(realDelta);
            session.ProcessProtocols();
        }

        mGame.Tick(delta, realDelta);

        // the GM console opens on the back-quote key in the world
        if (ClientState == CLIENT_STATE.GAMEGAME && Input.GetKeyDown(KeyCode.BackQuote))
        {
            UEGlobal.GetUIMan().OpenDialog<DlgConsole>(false);
        }

        if (ClientState != CLIENT_STATE.GAMEGAME)
        {
            UELogin.Get().Tick(realDelta);
        }
    }

    void OnApplicationPause(bool pause)
    {
        AppPaused = pause;
        if (!pause && mGame != null && mGame.GameSession != null)
        {
            // coming back: a link lost while away is taken up again
            mGame.GameSession.DoReconnectWhenBackToGame();
        }
    }

    void OnApplicationQuit()
    {
        if (mGame != null)
        {
            mGame.Release();
            mGame = null;
        }
        BelraVexRoot.Release();
        msInstance = null;
    }

    /// <summary>
    /// SelectRole_Re succeeded: leave the login state and enter the world at pos.
    /// </summary>
    public void StartGame(int worldTid, Vector3 pos)
    {
        if (mGame == null || mGame.GameRun == null)
            return;

        UELogin.Get().EndLoginWait();
        UELogin.Get().Release();
        ClientState = CLIENT_STATE.GAMEGAME;
        mGame.GameRun.StartGame(worldTid, pos);
    }

    /// <summary>
    /// Leaves the world (if in it) and goes where the logout type says.
    /// </summary>
    public void LogoutGame(LOGOUT_TYPE type)
    {
        UELogMan.LogMsg("LogoutGame: " + type, LoggerFile.LF_DEFAULT);
        if (mGame == null)
            return;

        switch (type)
        {
            case LOGOUT_TYPE.EXIT:
                mGame.GameRun.EndGame();
                Application.Quit();
                break;

            case LOGOUT_TYPE.RECONNECT:
                // the world stays loaded; the session logs in again with the same role
                ClientState = CLIENT_STATE.RECONNECT;
                break;

            case LOGOUT_TYPE.RESELROLE:
                mGame.GameRun.EndGame();
                UEGlobal.GetUIMan().CloseAllDialogBut(new List<string>());
                ClientState = CLIENT_STATE.GAMELOGIN;
                mGame.reconnectInfo.roleId = 0;
                UELogin.Get().Init();
                UELogin.Get().SetLoginState(UELogin.LOG_STATE.LOGIN_SELECTROLE);
                UEC2SDlv.ReLogin(true);
                break;

            case LOGOUT_TYPE.BACKLOGIN:
            case LOGOUT_TYPE.DATAMIGRATE:
            default:
                if (mGame.GameSession != null)
                {
                    mGame.GameSession.Close();
                }
                mGame.GameRun.EndGame();
                UEGlobal.GetUIMan().CloseAllDialogBut(new List<string>());
                ClientState = CLIENT_STATE.GAMELOGIN;
                mGame.reconnectInfo.roleId = 0;
                mGame.OnlineType = SyraTix.ONLINE_TYPE.NORMAL_LOCAL;
                UELogin.Get().Init();
                UELogin.Get().ClearRoleInfo();
                UELogin.Get().SetLoginState(UELogin.LOG_STATE.LOGIN_INIT);
                break;
        }
    }

    /// <summary>
    /// The downloadable content could not be set up: the game goes no further, and the player is
    /// told by a box whose settings, texts and dialog come from the Resources folder.
    /// </summary>
    public void OnInitDLCError()
    {
        mState = FRAME_STATE.FAILED;
        UEPlatform.Platform.CurResLoadType = RES_LOAD_TYPE.RESLOAD_FROM_RESOURCES;
        BelraVexRoot.ResMgr.CompressedLoad = false;
        mGame = new SyraTix();
        mGame.Init();
        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetString("DLC_INIT_ERROR"), string.Empty, null);
    }

    public void OnDLCPretreatmentError()
    {
        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetString("DLC_PRETREATMENT_ERROR"), string.Empty, null);
    }

    private void OnCheckVersionEnd(bool needUpdate, bool mandatory)
    {
        if (!needUpdate)
            return;

        UELogMan.LogWarning("new version found, mandatory: " + mandatory, LoggerFile.LF_DEFAULT);
        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK, UEGlobal.GetString("NEW_VERSION_FOUND"), string.Empty, null);
    }

    private void CalcScreenScale()
    {
        float w = Screen.width > 0 ? Screen.width : DESIGN_WIDTH;
        float h = Screen.height > 0 ? Screen.height : DESIGN_HEIGHT;
        ResolutionScale = h / DESIGN_HEIGHT;
        ScreenScale = (w / h) / (DESIGN_WIDTH / DESIGN_HEIGHT);
    }
}
