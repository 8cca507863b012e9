using System;
using UnityEngine;
using BelraVex;

/// <summary>
/// A player in the world, the host or another one: who it is (id, name, profession, level), its
/// fight figures, league, team, title, duel, marriage and mount, and the models that show it.
/// </summary>
public class UEPlayer : UEObject
{
    /// <summary>
    /// The duel the player is in.
    /// </summary>
    public class DUEL_INFO
    {
        public enum DUEL_STATE
        {
            STATE_NONE = 0,
            STATE_PREPARE,
            STATE_IN_DUEL,
        }

        public DUEL_STATE DuelState = DUEL_STATE.STATE_NONE;
        public long DuelTarget = 0;
        // milliseconds left before the duel starts
        public int DuelTimeCnt = 0;

        public void Reset()
        {
            DuelState = DUEL_STATE.STATE_NONE;
            DuelTarget = 0;
            DuelTimeCnt = 0;
        }
    }

    /// <summary>
    /// What the player says over its head in a duel.
    /// </summary>
    public enum DUEL_SPEAK_TYPE
    {
        DUEL_REQUEST = 0,
        DUEL_ACCEPT,
        DUEL_WIN,
        DUEL_LOSE,
        DUEL_DRAW,
    }

    /// <summary>
    /// A dying player being cured, or curing another.
    /// </summary>
    public class CURE_PARAM
    {
        public long idDoctorPlayer = 0;
        public long idDyingPlayer = 0;
        public bool isBeingCured = false;
        public bool isCuring = false;
        public uint useTime = 0;
    }

    public UEPlayer()
    {
        DuelInfo = new DUEL_INFO();
        CureParam = new CURE_PARAM();
        CntOutOfFighting = new UECounter();
        Name = string.Empty;
    }

    public override bool IsPlayer() { return true; }

    public long CID { get; set; }
    public string Name { get; set; }
    public int Profession { get; set; }
    public int Gender { get; set; }
    public int Level { get; set; }
    public uint SkinID { get; set; }
    public int FightPower { get; set; }
    public int Achievement { get; set; }
    public bool isFirstAchievementSyn { get; set; }

    public uint CampMask { get; set; }
    // player state bits, UEPlayerDef.PLAYER_STATES
    public ulong States { get; set; }
    public int CurRage { get; set; }
    public int MaxRage { get; set; }
    public bool IsInRageState { get; set; }
    public int PKLevel { get; set; }
    public int PKValue { get; set; }

    // runs while out of fighting; the player leaves the fighting state when it ends
    public UECounter CntOutOfFighting { get; private set; }
    public CURE_PARAM CureParam { get; private set; }
    public DUEL_INFO DuelInfo { get; private set; }

    public LEAGUE_CASTES LeagueCaste { get; set; }
    public UETeam Team { get; set; }
    public UETitleInfo mTitleInfo { get; set; }
    public int MilitaryTitleBigLevel { get; set; }
    public int MilitaryTitleSmallLevel { get; set; }
    public UEPlayerDef.MARRIAGE_STATE MarriageState { get; set; }
    public long SpouseId { get; set; }

    public uint MountID { get; protected set; }
    public long MultiMountLeader { get; set; }
    public int MultiMountPos { get; set; }
    // the shape the player is changed into, null when in its own
    public PLAYER_TRANSFORM_CONFIG ChangedShapeConf { get; protected set; }

    public UEActorEntity PlayerEntity { get; protected set; }
    public bool IsPlayerEntitySet
    {
        get { return PlayerEntity != null; }
    }

    public UEFollowing Following { get; protected set; }
    public UEServant Servant { get; protected set; }

    /// <summary>
    /// The player's model of that kind has loaded (the body: ENTITY).
    /// </summary>
    public virtual bool IsResReady(UEMODEL_TYPE type)
    {
        // the skin and the attachment are parts of the body's model: ready once it has loaded
        return PlayerEntity != null && PlayerEntity.IsLoaded();
    }

    public bool DoHaveState(ulong state)
    {
        return (States & state) != 0;
    }

    /// <summary>
    /// Plays the action on the player's model now, or after its current one when queue, from
    /// normalTime of its length (0 the start, 0.99 the last frame); nothing while the model is not
    /// there.
    /// </summary>
    public virtual void PlayAction(UEPlayerDef.PLAYER_ACTION action, bool restart = false, bool queue = false, float normalTime = 0f)
    {
        PlayAction((int)action, restart, queue, normalTime);
    }

    /// <summary>
    /// The same for an action id of the configurations (furniture actions and others).
    /// </summary>
    public virtual void PlayAction(int action, bool restart = false, bool queue = false, float normalTime = 0f)
    {
        UEActionNames names = UEGlobal.GetActionNames();
        string actname = names != null ? names.GetPlayerActionName(action) : null;
        if (PlayerEntity == null || string.IsNullOrEmpty(actname))
            return;

        UEActionParam param = new UEActionParam(actname);
        param.restart = restart;
        param.playTime = normalTime;
        UEObjectUtil.EntityPlayQueueAction(PlayerEntity, param, queue);
    }

    public override void StopLayerAction(UEACTIONLAYER layer)
    {
        if (PlayerEntity != null)
        {
            PlayerEntity.StopChannelAction(layer);
        }
    }

    /// <summary>
    /// The player wears the skin skinId from now on.
    /// </summary>
    /// <summary>
    /// Plays a skill's action on the player's model, aimed where att says.
    /// </summary>
    public override void PlaySkillAction(string actName, bool restart, int time, SkillATTParam att)
    {
        PlayEntitySkillAction(PlayerEntity, actName, restart, time, att);
    }

    public virtual void SetNewSkin(uint skinId)
    {
        SkinID = skinId;
    }

    // the wing the player wears, 0 for none; the object that follows it (a dart), 0 for none
    public uint CurWingID { get; protected set; }
    public uint FollowingID { get; protected set; }

    /// <summary>
    /// The player wears the wing wingId (0: none); a changed shape keeps its own look.
    /// </summary>
    public virtual void SetWing(uint wingId, PLAYER_TRANSFORM_CONFIG shape)
    {
        CurWingID = wingId;
    }

    /// <summary>
    /// The player rides the mount mountId (active), or gets off it.
    /// </summary>
    public virtual void MountPet(uint mountId, bool active)
    {
        MountID = active ? mountId : 0;
    }

    /// <summary>
    /// The object followingId follows the player from now on (0: none does).
    /// </summary>
    public virtual void SetFollowing(uint followingId)
    {
        FollowingID = followingId;
    }

    // the league the player belongs to; null for none
    protected UELeague mLeague;

    public virtual void SetLeague(UELeague league)
    {
        mLeague = league;
    }

    /// <summary>
    /// The team changed: the head shows no team mark of its own (the head dialogs draw name, hp,
    /// title, buff and speech only), so only a head name shown again would pick up Team.
    /// </summary>
    public virtual void UpdateHeadTeamFlag()
    {
    }

    // the glow level of the player's equipment, as the server sent it
    public int ServerEffectLv { get; protected set; }

    public virtual void SetServerEffectLv(int effectLv)
    {
        ServerEffectLv = effectLv;
    }

    /// <summary>
    /// What the player says over its head at a duel's request, acceptance or result: the text of
    /// the type's name, with the other player's name where it has one.
    /// </summary>
    public void PopDuelSpeakInfo(DUEL_SPEAK_TYPE type, string name)
    {
        PopInfo(string.Format(UEGlobal.GetString(type.ToString()), name), -1);
    }

    public void SetBeingCured(long doctorPlayerId, uint useTime)
    {
        CureParam.idDoctorPlayer = doctorPlayerId;
        CureParam.useTime = useTime;
        CureParam.isBeingCured = true;
    }

    public void StopBeingCured()
    {
        CureParam.isBeingCured = false;
        CureParam.idDoctorPlayer = 0;
    }

    public void SetCuringDying(long dyingPlayerId, uint useTime)
    {
        CureParam.idDyingPlayer = dyingPlayerId;
        CureParam.useTime = useTime;
        CureParam.isCuring = true;
    }

    public void StopCuringDying()
    {
        CureParam.isCuring = false;
        CureParam.idDyingPlayer = 0;
    }

    // the mine the player gathers, 0 for none
    public long GatherMine { get; protected set; }

    /// <summary>
    /// The player gathers the mine mid for useTime milliseconds: it turns to it and plays the
    /// mine's gathering action.
    /// </summary>
    public virtual void StartGatherOperation(long mid, uint useTime, string action)
    {
        GatherMine = mid;
        LockFaceTo(mid, useTime);
        if (PlayerEntity != null && !string.IsNullOrEmpty(action))
        {
            UEActionParam param = new UEActionParam(action);
            param.restart = true;
            UEObjectUtil.EntityPlayQueueAction(PlayerEntity, param, false);
        }
    }

    /// <summary>
    /// The gathering was broken off: the player stands again.
    /// </summary>
    public virtual void StopGatherOperation()
    {
        GatherMine = 0;
        LockFaceTo(0);
        PlayAction(UEPlayerDef.PLAYER_ACTION.ACT_STAND);
    }

    /// <summary>
    /// The gathering was done: the player stands again.
    /// </summary>
    public virtual void EndGatherOperation()
    {
        StopGatherOperation();
    }
}
