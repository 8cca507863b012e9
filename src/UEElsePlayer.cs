using System;
using UnityEngine;
using BelraVex;

/// <summary>
/// A player other than the host, as the server describes it while it is in sight.
/// </summary>
public class UEElsePlayer : UEPlayer
{
    /// <summary>
    /// The player's place in a team, as the team commands send it.
    /// </summary>
    public enum ELSEPLAYER_TEAMSTATE
    {
        NONE = 0,
        MEMBER,
        LEADER,
    }

    public UEElsePlayer(UEPlayerMan man)
    {
        PlayerMan = man;
        FSM = new UEObjFSM();
        FSM.AddState(new UEObjStateStand(FSM));
        FSM.AddState(new UEObjStateDead(FSM));
        FSM.ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
    }

    public override bool IsElsePlayer() { return true; }

    public UEPlayerMan PlayerMan { get; private set; }
    public UEObjFSM FSM { get; private set; }

    public bool BaseInfoReady { get; set; }
    public bool EquipInfoReady { get; set; }
    public bool Fighting { get; set; }
    public int CurHP { get; set; }
    public int MaxHP { get; set; }
    public int CurMP { get; set; }
    public int MaxMP { get; set; }
    public int RenameTime { get; set; }
    public ELSEPLAYER_TEAMSTATE TeamState { get; set; }
    public UENPCStateMove MoveInfo { get; private set; }
    public UEActorEntity MountEntity { get; private set; }

    /// <summary>
    /// The player's base facts, as the server answers the base info request.
    /// </summary>
    public void SetPlayerBaseInfo(GNET.Rpcdata.ElsePlayerBaseInfo info)
    {
        Name = info.name.getString("UNICODE");
        Gender = info.gender;
        Profession = info.prof;
        Level = info.level;
        BaseInfoReady = true;
    }

    // the template ids worn, by EQUIPMENT_SLOT; the check sum and glow level the server sent
    public uint[] Equips { get; private set; }
    public int EquipCrc { get; private set; }
    public int EquipEffectLv { get; private set; }

    /// <summary>
    /// The equipment the player wears: data holds one id for each bit of mask, in slot order
    /// (reset: the slots not in mask are empty).
    /// </summary>
    public void ChangeEquipments(bool reset, int effectLvl, int crc, ulong mask, uint count, uint[] data)
    {
        if (Equips == null || reset)
        {
            Equips = new uint[(int)EQUIPMENT_SLOT.SIZE];
        }
        int j = 0;
        for (int slot = 0; slot < Equips.Length && data != null && j < data.Length; slot++)
        {
            if ((mask & (1ul << slot)) != 0)
            {
                Equips[slot] = data[j++];
            }
        }
        EquipCrc = crc;
        EquipEffectLv = effectLvl;
        EquipInfoReady = true;
    }

    // the path the player moves along (by the server's path move) and its segment now
    public int PathTid { get; private set; }
    public int PathSegment { get; private set; }

    /// <summary>
    /// The player goes on along the path pathTid, on its segment segment.
    /// </summary>
    public void SetPathMoveNextSeg(int pathTid, int segment)
    {
        PathTid = pathTid;
        PathSegment = segment;
    }

    // the player carrying and the one carried, while two are bound; 0 when not
    public long Hugger { get; private set; }
    public long Hugged { get; private set; }

    /// <summary>
    /// hugger carries hugged (this player is one of them); the carried one stays with the carrier.
    /// </summary>
    public void StartHug(long hugger, long hugged)
    {
        Hugger = hugger;
        Hugged = hugged;
    }

    public override void Tick(uint deltime)
    {
        base.Tick(deltime);
        if (Hugged == CID && Hugger != 0)
        {
            UEObject carrier = UEGlobal.GetObject(Hugger);
            if (carrier != null)
            {
                SetPos(carrier.GetPos());
            }
        }
    }

    /// <summary>
    /// The player died (killed by idKiller): it leaves the fight and its state machine hears of it.
    /// </summary>
    public void Killed(long idKiller)
    {
        CurHP = 0;
        Fighting = false;
        if (FSM.curState != null)
        {
            FSM.curState.OnEvent_Dead();
        }
    }

    /// <summary>
    /// The player came back to life: it stands again.
    /// </summary>
    public void Revive(UEGSS2CPlayerRevive cmd)
    {
        FSM.ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
    }

    public void Healed(long healer, int life)
    {
        if (CurHP <= 0)
            return;
        CurHP = Math.Min(MaxHP, CurHP + life);
    }

    /// <summary>
    /// The server stopped the player's skill: its skill action stops.
    /// </summary>
    public void OnGSCmdStopSkill(UEGSS2CStopSkill cmd)
    {
        StopLayerAction(UEACTIONLAYER.SKILL_LAYER);
    }
}
