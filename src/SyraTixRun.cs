using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

/// <summary>
/// One run of the game, from login to logout: the selected role, the host user and player, the
/// world they are in, the cameras and the input. EndGame drops everything that belongs to a role.
/// </summary>
public class SyraTixRun
{
    /// <summary>
    /// What the main screen asks of the player's input.
    /// </summary>
    // scene of a world whose instance names none: Scene&<world id>.unity
    private const string DEFAULT_SCENE_PATH = "Scene&";
    // seconds the loading screen stays over the loaded world
    private const float LOADING_CLOSE_DELAY = 0.5f;

    public class UEInputHandler
    {
        // the joystick is ignored until the main screen clears it
        public bool NeverMove = false;
    }

    // the next loaded world is the first entry: EnterWorld goes out when it is there
    private bool mEnterOnLoad = false;

    // the role chosen in the role list (or just created)
    public GNET.Rpcdata.NetRoleInfo SelRoleInfo { get; set; }

    public UEHostUser HostUser { get; private set; }
    public UEHostPlayer HostPlayer { get; private set; }
    public UEWorld GameWorld { get; private set; }
    public UECamCtrlMan CamCtrlMan { get; private set; }
    public UEInputHandler InputHandler { get; private set; }
    public UEDialogMan DialogMan { get; private set; }

    // league occupying each map, by map id
    public Dictionary<int, GNET.Rpcdata.MapOwnerLeague> MapIDLeagugeOccupationID { get; private set; }

    public SyraTixRun()
    {
        InputHandler = new UEInputHandler();
        DialogMan = new UEDialogMan();
        MapIDLeagugeOccupationID = new Dictionary<int, GNET.Rpcdata.MapOwnerLeague>();
    }

    public bool Init()
    {
        return true;
    }

    public void Release()
    {
        EndGame();
    }

    /// <summary>
    /// Enters the world worldTid with the selected role standing at pos: the host user and player
    /// are made, the loading screen shows while the world's scene loads, then the server is asked
    /// to let the host in (EnterWorld; SelfInfo answers).
    /// </summary>
    public void StartGame(int worldTid, Vector3 pos)
    {
        EndGame();

        HostUser = new UEHostUser();
        HostUser.Init();

        HostPlayer = new UEHostPlayer();
        if (SelRoleInfo != null)
        {
            HostPlayer.CID = SelRoleInfo.id;
        }
        HostPlayer.SetPos(pos);
        HostPlayer.SetServerPos(pos);

        // the camera controllers of the world, the game one current
        CamCtrlMan = new UECamCtrlMan();
        CamCtrlMan.AddCamCtrl(new SyraTixCamCtrl());
        CamCtrlMan.SetCurCamCtrl(UECameraCtrl.CTRL_TYPE.GAME, true);

        LoadWorld(worldTid, true);
    }

    /// <summary>
    /// Drops the world the host is in (if any) and loads worldTid, with the loading screen over it.
    /// On the first entry (enter) the server is asked to let the host in once the scene is there.
    /// </summary>
    private void LoadWorld(int worldTid, bool enter)
    {
        mEnterOnLoad = enter;
        if (GameWorld != null)
        {
            GameWorld.Release();
        }
        GameWorld = new UEWorld(worldTid);
        UEGlobal.GetUIMan().OpenDialog<DlgLoading>(false);

        string scene = GameWorld.InstInfo != null && !string.IsNullOrEmpty(GameWorld.InstInfo.scenePath)
            ? GameWorld.InstInfo.scenePath : DEFAULT_SCENE_PATH + worldTid + BelraVexFileUtil.UnityExt;
        if (!BelraVexRoot.ResMgr.GetScene(scene, OnWorldLoaded))
        {
            // the world goes on without its scene (objects, host and dialogs need none)
            UELogMan.LogError("LoadWorld, no scene " + scene + " for world " + worldTid, LoggerFile.LF_DEFAULT);
            OnWorldLoaded();
        }
    }

    /// <summary>
    /// The scene is there (or could not be had; the world then has no scene): the main screen
    /// opens, the loading screen closes, and the host goes into the world.
    /// </summary>
    private void OnWorldLoaded()
    {
        if (GameWorld == null || GameWorld.WorldLoaded)
            return;

        GameWorld.WorldLoaded = true;
        SyraTix game = UEGlobal.GetGame();
        game.LoadType = SyraTix.LOADING_TYPE.NORMAL;
        game.MusicMan.PlayDefaultMusic();

        UIManager uiMan = UEGlobal.GetUIMan();
        if (mEnterOnLoad)
        {
            mEnterOnLoad = false;
            UEC2SDlv.StartGame();
            UEC2SDlv.LoadGameConfig();
            uiMan.OpenDialog<DlgMain>();
            // The joystick opens with the main screen; in the tutorial the moving guide opens it.
            if (!UEPlayerUtil.IsHostInNewbieInstance())
            {
                uiMan.OpenDialog<DlgJoystick>(false);
            }
        }
        DlgLoading loading = uiMan.GetDialog<DlgLoading>();
        if (loading != null)
        {
            loading.DelayClose(LOADING_CLOSE_DELAY);
        }
    }

    /// <summary>
    /// Leaves the world and forgets the role; safe to call when not in the world.
    /// </summary>
    public void EndGame()
    {
        if (GameWorld != null)
        {
            GameWorld.Release();
            GameWorld = null;
        }
        if (HostUser != null)
        {
            HostUser.Release();
            HostUser = null;
        }
        if (HostPlayer != null)
        {
            HostPlayer.Release();
            HostPlayer = null;
        }
        CamCtrlMan = null;
        MapIDLeagugeOccupationID.Clear();
        InputHandler.NeverMove = false;
    }

    public void Tick(uint deltaTime)
    {
        if (HostPlayer != null)
        {
            HostPlayer.Tick(deltaTime);
        }
        if (GameWorld != null)
        {
            GameWorld.Tick(deltaTime);
            // the names and bars over the objects in sight
            UEHeadDlgManPool.GetInstance().Tick(deltaTime);
        }
        if (HostUser != null)
        {
            HostUser.Tick(deltaTime);
        }
        if (CamCtrlMan != null)
        {
            CamCtrlMan.Tick(deltaTime);
        }
    }

    /// <summary>
    /// Moves the host to another instance (change of line or map): the world is loaded again; the
    /// host stays in the game and is placed by the caller.
    /// </summary>
    public void JumpToInstance(int worldTid)
    {
        LoadWorld(worldTid, false);
    }

    /// <summary>
    /// The server placed the host at pos in the instance inst_id: another instance's world is
    /// loaded, and the host stands there.
    /// </summary>
    public void OnCmdHstGoto(UEGSS2CNotifyHostPos cmd)
    {
        if (GameWorld == null || GameWorld.InstanceID != cmd.inst_id)
        {
            JumpToInstance(cmd.inst_id);
        }
        if (HostPlayer != null)
        {
            HostPlayer.SetPos(cmd.pos);
            HostPlayer.SetServerPos(cmd.pos);
        }
    }

    /// <summary>
    /// A message to the game run, e.g. WM_COMBAT from the main screen; others are ignored.
    /// </summary>
    public void PostMessage(int msg, int param1, int param2, int param3, int param4, int param5)
    {
        if (msg == WM_COMBAT && param1 == COMBAT_DECOMBAT)
        {
            // the host puts its weapon away: it leaves its fighting stance
            UEHostPlayer host = UEGlobal.GetHostPlayer();
            if (host != null)
            {
                host.LeavePrepareFighting();
            }
        }
        // other messages are not for the game run
    }

    // the combat message and its "leave the fighting stance" parameter, as DlgMain sends them
    private const int WM_COMBAT = 204;
    private const int COMBAT_DECOMBAT = 0;
}
