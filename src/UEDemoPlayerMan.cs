using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the demo players of the dialogs, by their demo id.
/// </summary>
public class UEDemoPlayerMan
{
    private Dictionary<long, UEDemoPlayer> mDemoPlayers = new Dictionary<long, UEDemoPlayer>();

    public UEDemoPlayerMan()
    {
        ManObj = UEMonoTools.NewGameObject("DemoPlayers");
        Object.DontDestroyOnLoad(ManObj);
    }

    // the object the demo players hang under when no dialog holds them
    public GameObject ManObj { get; private set; }

    /// <summary>
    /// A new demo player for info; one with the same id is released first.
    /// </summary>
    public UEDemoPlayer CreateDemoPlayer(DemoPlayerInfo info)
    {
        UEDemoPlayer old;
        if (mDemoPlayers.TryGetValue(info.pid, out old))
        {
            old.Release();
        }

        UEDemoPlayer player = new UEDemoPlayer(info);
        SetChild(player);
        mDemoPlayers[info.pid] = player;
        return player;
    }

    public UEDemoPlayer GetDemoPlayer(long pid)
    {
        UEDemoPlayer player;
        mDemoPlayers.TryGetValue(pid, out player);
        return player;
    }

    /// <summary>
    /// Takes the demo player back under the manager's object.
    /// </summary>
    public void SetChild(UEDemoPlayer player)
    {
        if (player != null && ManObj != null)
        {
            player.SetParent(ManObj.transform);
        }
    }

    public void Tick(uint deltime)
    {
        foreach (KeyValuePair<long, UEDemoPlayer> p in mDemoPlayers)
        {
            p.Value.Tick(deltime);
        }
    }

    public void Release()
    {
        foreach (KeyValuePair<long, UEDemoPlayer> p in mDemoPlayers)
        {
            p.Value.Release();
        }
        mDemoPlayers.Clear();
    }
}
