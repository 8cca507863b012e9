using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the other players in sight, by id; the host player is asked of the game run.
/// </summary>
public class UEPlayerMan : UEManager
{
    private Dictionary<long, UEElsePlayer> mDictPlayer = new Dictionary<long, UEElsePlayer>();

    public UEPlayerMan(UEWorld world) : base(world)
    {
        idManger = MAN_TYPE.MAN_PLAYER;
        ManObj = UEMonoTools.NewGameObject("Players");
        UnityEngine.Object.DontDestroyOnLoad(ManObj);
    }

    /// <summary>
    /// The host player or another player cid.
    /// </summary>
    public UEPlayer GetPlayer(long cid, uint bornStamp = 0u, bool onlyAlive = false)
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        if (host != null && host.CID == cid)
            return host;

        return GetElsePlayer(cid, bornStamp, onlyAlive);
    }

    public UEElsePlayer GetElsePlayer(long cid, uint bornStamp = 0u, bool onlyAlive = false)
    {
        UEElsePlayer player;
        if (!mDictPlayer.TryGetValue(cid, out player))
            return null;

        if (onlyAlive && player.CurHP <= 0)
            return null;

        return player;
    }

    /// <summary>
    /// The player cid if it is in sight; null for an unknown one (no command asks the server
    /// about an object: it sends each one as it comes into sight).
    /// </summary>
    public UEElsePlayer SeekOutElsePlayer(long cid)
    {
        return GetElsePlayer(cid);
    }

    /// <summary>
    /// A player came into sight (born: it entered the world here, not just the host's sight).
    /// </summary>
    public UEElsePlayer ElsePlayerEnter(UEGSS2CPlayerInfo.INFO info, bool born = false)
    {
        UEElsePlayer player;
        if (!mDictPlayer.TryGetValue(info.cid, out player))
        {
            player = new UEElsePlayer(this);
            player.CID = info.cid;
            player.ObjTransform.parent = ManObj.transform;
            mDictPlayer.Add(info.cid, player);
        }
        player.Profession = info.profession;
        player.SkinID = info.skinId;
        player.FightPower = info.power;
        player.Level = info.level;
        player.MilitaryTitleBigLevel = info.title_big_level;
        player.MilitaryTitleSmallLevel = info.title_small_level;
        player.SetPos(info.pos);
        player.SetServerPos(info.pos);
        return player;
    }

    /// <summary>
    /// The player cid went out of sight (or out of the world): it is dropped.
    /// </summary>
    public void ElsePlayerLeave(long cid)
    {
        UEElsePlayer player;
        if (!mDictPlayer.TryGetValue(cid, out player))
            return;

        mDictPlayer.Remove(cid);
        player.Release();
    }

    public override void Tick(uint deltime)
    {
        foreach (KeyValuePair<long, UEElsePlayer> p in mDictPlayer)
        {
            if (p.Value != null)
            {
                p.Value.Tick(deltime);
            }
        }
    }

    public override bool OnLeaveWorld()
    {
        foreach (KeyValuePair<long, UEElsePlayer> p in mDictPlayer)
        {
            if (p.Value != null)
            {
                p.Value.Release();
            }
        }
        mDictPlayer.Clear();
        return base.OnLeaveWorld();
    }
}
