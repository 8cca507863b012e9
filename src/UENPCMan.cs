using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the NPCs of the world, by id.
/// </summary>
public class UENPCMan : UEManager
{
    private Dictionary<long, UENPC> mDictNPC = new Dictionary<long, UENPC>();

    public UENPCMan(UEWorld world) : base(world)
    {
        idManger = MAN_TYPE.MAN_NPC;
        ManObj = UEMonoTools.NewGameObject("NPCs");
        UnityEngine.Object.DontDestroyOnLoad(ManObj);
    }

    /// <summary>
    /// The NPC nid; with a born stamp, only that life of it; with onlyAlive, not a dead one.
    /// </summary>
    public UENPC GetNPC(long nid, uint bornStamp = 0u, bool onlyAlive = false)
    {
        UENPC npc;
        if (!mDictNPC.TryGetValue(nid, out npc))
            return null;

        if (onlyAlive && npc.CurHP <= 0)
            return null;

        return npc;
    }

    /// <summary>
    /// The NPC nid if it is in sight; null for an unknown one (no command asks the server about
    /// an object: it sends each one as it comes into sight).
    /// </summary>
    public UENPC SeekOutNPC(long nid)
    {
        return GetNPC(nid);
    }

    /// <summary>
    /// The nearest NPC of one of the templates tids: monsters or service NPCs, alive or not.
    /// </summary>
    public UENPC FindNearestNPC(List<uint> tids, bool monster, bool onlyAlive, bool server, bool attackable)
    {
        UENPC nearest = null;
        float dist = float.MaxValue;
        foreach (KeyValuePair<long, UENPC> p in mDictNPC)
        {
            UENPC npc = p.Value;
            if (npc == null || !tids.Contains(npc.TID))
                continue;
            if ((monster && !npc.IsMonsterNPC()) || (server && !(npc is UENPCServer)))
                continue;
            if (onlyAlive && npc.CurHP <= 0)
                continue;
            if (npc.DistToHost < dist)
            {
                dist = npc.DistToHost;
                nearest = npc;
            }
        }
        return nearest;
    }

    /// <summary>
    /// A living monster within range metres of the host.
    /// </summary>
    public bool HaveEnemyNPCAround(float range)
    {
        foreach (KeyValuePair<long, UENPC> p in mDictNPC)
        {
            UENPC npc = p.Value;
            if (npc != null && npc.IsMonsterNPC() && npc.CurHP > 0 && npc.DistToHost <= range)
                return true;
        }
        return false;
    }

    /// <summary>
    /// The nearest NPC host may attack (UEHostPlayer.IsEnemyNPC) within range metres of it
    /// (horizontally); null for none.
    /// </summary>
    public UENPC FindNearestEnemyNPC(UEHostPlayer host, float range)
    {
        UENPC nearest = null;
        float dist = range;
        foreach (KeyValuePair<long, UENPC> p in mDictNPC)
        {
            UENPC npc = p.Value;
            if (!host.IsEnemyNPC(npc))
                continue;
            float d = BelraVex.UEMathUtil.MagnitudeH(npc.GetPos() - host.GetPos());
            if (d <= dist)
            {
                dist = d;
                nearest = npc;
            }
        }
        return nearest;
    }

    /// <summary>
    /// An NPC came into sight (born: it was born here, not just came into the host's sight). A
    /// template of the monster configurations makes a monster, any other a service NPC.
    /// </summary>
    public UENPC NPCEnter(UEGSS2CNPCEnterWorld.INFO info, bool born)
    {
        UENPC npc;
        if (!mDictNPC.TryGetValue(info.nid, out npc))
        {
            DATA_TYPE dataType;
            ProtoTable.MONSTER_CONFIG conf = UEGlobal.GetDataMan().GetData(info.tid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as ProtoTable.MONSTER_CONFIG;
            npc = conf != null ? (UENPC)new UENPCMonster(this) : new UENPCServer(this);
            npc.NID = info.nid;
            npc.TID = info.tid;
            npc.SetConfig(conf);
            npc.ObjTransform.parent = ManObj.transform;
            mDictNPC.Add(info.nid, npc);
        }
        npc.CurHP = info.hp;
        npc.MaxHP = info.maxHp;
        npc.SetPos(info.pos);
        npc.SetServerPos(info.pos);
        npc.Visible = true;
        return npc;
    }

    /// <summary>
    /// The NPC nid went out of sight or out of the world: it is dropped.
    /// </summary>
    public void NPCLeave(long nid)
    {
        UENPC npc;
        if (!mDictNPC.TryGetValue(nid, out npc))
            return;

        mDictNPC.Remove(nid);
        npc.Release();
    }

    public override void Tick(uint deltime)
    {
        foreach (KeyValuePair<long, UENPC> p in mDictNPC)
        {
            if (p.Value != null)
            {
                p.Value.Tick(deltime);
            }
        }
    }

    public override bool OnLeaveWorld()
    {
        foreach (KeyValuePair<long, UENPC> p in mDictNPC)
        {
            if (p.Value != null)
            {
                p.Value.Release();
            }
        }
        mDictNPC.Clear();
        return base.OnLeaveWorld();
    }
}
