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
    public class UEInputHandler
    {
        // the joystick is ignored until the main screen clears it
        public bool NeverMove = false;
    }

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
    /// Enters the world worldTid with the selected role standing at pos.
    /// </summary>
    public void StartGame(int worldTid, Vector3 pos)
    {
        throw new NotImplementedException();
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
        HostPlayer = null;
        MapIDLeagugeOccupationID.Clear();
        InputHandler.NeverMove = false;
    }

    public void Tick(uint deltaTime)
    {
        if (GameWorld != null)
        {
            GameWorld.Tick(deltaTime);
        }
        if (HostUser != null)
        {
            HostUser.Tick(deltaTime);
        }
    }

    /// <summary>
    /// Moves the host to another instance (change of line or map): the world is loaded again.
    /// </summary>
    public void JumpToInstance(int worldTid)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// The server placed the host: a new map is loaded, or the host is moved in this one.
    /// </summary>
    public void OnCmdHstGoto(UEGSS2CNotifyHostPos cmd)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// A message to the game run, e.g. WM_COMBAT from the main screen.
    /// </summary>
    public void PostMessage(int msg, int param1, int param2, int param3, int param4, int param5)
    {
        throw new NotImplementedException();
    }
}
