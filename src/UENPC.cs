using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

/// <summary>
/// An NPC in the world: a monster or a service NPC, as the server describes it while it is in
/// sight, with the model that shows it.
/// </summary>
public class UENPC : UEObject
{
    protected UEActorEntity mEntity = null;

    public UENPC(UENPCMan man)
    {
        NPCMan = man;
        FSM = new UEObjFSM();
        FSM.AddState(new UEObjStateStand(FSM));
        FSM.AddState(new UEObjStateDead(FSM));
        FSM.ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
        Name = string.Empty;
    }

    public override bool IsNPC() { return true; }

    public UENPCMan NPCMan { get; private set; }
    public UEObjFSM FSM { get; private set; }

    public long NID { get; set; }
    public uint TID { get; set; }
    public string Name { get; set; }
    public int CurHP { get; set; }
    public int MaxHP { get; set; }
    // NPC state bits
    public ulong States { get; set; }
    public ProtoTable.MONSTER_CONFIG MonDataConf { get; protected set; }
    public float DistToHost { get; set; }
    public bool Visible { get; set; }

    // the model has loaded
    public bool ResReady
    {
        get { return mEntity != null && mEntity.IsLoaded(); }
    }

    /// <summary>
    /// The monster configuration of the NPC's template (null for a service NPC); it names the NPC.
    /// </summary>
    public void SetConfig(ProtoTable.MONSTER_CONFIG conf)
    {
        MonDataConf = conf;
        if (conf != null && conf.name != null)
        {
            Name = conf.name;
        }
    }

    /// <summary>
    /// The NPC died (killed by idKiller): it has no life left and its state machine hears of it.
    /// </summary>
    public void Killed(long idKiller)
    {
        CurHP = 0;
        if (FSM.curState != null)
        {
            FSM.curState.OnEvent_Dead();
        }
    }

    public bool DoHaveState(ulong state)
    {
        return (States & state) != 0;
    }

    public UEActorEntity GetActiveEntity(bool includeMount = true)
    {
        return mEntity;
    }

    public bool IsResReady(UEMODEL_TYPE type)
    {
        // the skin and the attachment are parts of the body's model: ready once it has loaded
        return ResReady;
    }

    /// <summary>
    /// The NPC is fading out of the world. An NPC leaving goes at once (NPCLeave), so none is.
    /// </summary>
    public bool IsDiappearing()
    {
        return false;
    }

    /// <summary>
    /// Loads the model path (a ".mod" asset) that shows the NPC, under its scene object; one
    /// loaded before is dropped.
    /// </summary>
    public void LoadNPCModel(string path, LOADPRIORITY priority, bool async)
    {
        if (mEntity != null)
        {
            mEntity.Destroy();
        }
        mEntity = (UEActorEntity)BelraVexRoot.Scene.AddActor(GetType().Name);
        mEntity.PathName = path;
        mEntity.LoadPriority = priority;
        mEntity.Parent = ObjTransform;
        mEntity.Load();
    }

    public override void StopLayerAction(UEACTIONLAYER layer)
    {
        if (mEntity != null)
        {
            mEntity.StopChannelAction(layer);
        }
    }

    /// <summary>
    /// Plays a skill's action on the NPC's model, aimed where att says.
    /// </summary>
    public override void PlaySkillAction(string actName, bool restart, int time, SkillATTParam att)
    {
        PlayEntitySkillAction(mEntity, actName, restart, time, att);
    }

    public override void Release()
    {
        if (mEntity != null)
        {
            mEntity.Destroy();
            mEntity = null;
        }
        base.Release();
    }

    /// <summary>
    /// Plays the action on the NPC's model (after its current one when queue); an action already
    /// playing only takes the new speed unless restart.
    /// </summary>
    public void PlayAction(UENPCDef.NPC_ACTION action, bool queue = false, bool restart = false, float clipsec = 0, float speedratio = 1)
    {
        if (mEntity == null)
            return;

        string actname = UEGlobal.GetActionNames().GetNPCActionName(action);
        if (string.IsNullOrEmpty(actname))
            return;

        if (!restart && mEntity.IsActionPlaying(actname))
        {
            mEntity.ResetActionAnimSpeed(actname, speedratio);
            return;
        }
        UEActionParam param = new UEActionParam(actname);
        param.playTime = 0;
        param.restart = restart;
        param.clipTime = clipsec;
        param.playSpeed = speedratio;
        UEObjectUtil.EntityPlayQueueAction(mEntity, param, queue);
    }

    /// <summary>
    /// The NPC's life and target, as the server sends them while it is in sight.
    /// </summary>
    public void SetNPCInfo0(UEGSS2CNPCInfo0 cmd)
    {
        CurHP = cmd.hp;
        MaxHP = cmd.maxHp;
        SetSelTarget(cmd.target);
    }

    /// <summary>
    /// The server stopped the NPC's skill: its skill action stops.
    /// </summary>
    public void OnGSCmdStopSkill(UEGSS2CStopSkill cmd)
    {
        StopLayerAction(UEACTIONLAYER.SKILL_LAYER);
    }
}
