using System;
using System.Collections.Generic;
using UnityEngine;

public class UEHostPlayer : UEPlayer
{
    public UEHostPlayer()
    {
        FSM = new UEHostFSM();
        FSM.HostPlayer = this;
        FSM.AddState(new UEHostStateStand(FSM));
        FSM.AddState(new UEHostStateDead(FSM));
        FSM.AddState(new UEHostStateAutoMove(FSM));
        FSM.AddState(new UEHostStateTrace(FSM));
        FSM.AddState(new UEHostStatePathMove(FSM));
        FSM.ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
        skillHandeler = new SkillHandler(this);
        FSM.SkillVisual = new UESkillVisual(this);
        ExtProp = new UEHostDef.HostProp();
        HostBaseProp = new UEHostDef.HostBaseProp();
        LstBuffInfo = new List<BuffInfo>();
        Equips = new uint[(int)EQUIPMENT_SLOT.SIZE];
        Reputation = new int[0];
    }

    public override bool IsHostPlayer() { return true; }

    /// <summary>
    /// Each frame: the object's own tick (the facing lock), the state the host is in, then the
    /// skill it shows.
    /// </summary>
    public override void Tick(uint deltime)
    {
        base.Tick(deltime);
        FSM.Tick(deltime);
        FSM.SkillVisual.Tick(deltime);
    }

    // 1 while the host forces attacks on others (the pk mode the server set)
    sbyte mPkMask;
    // the host is being carried to another place
    bool mTransporting;

    /// <summary>
    /// Why another player can or cannot be attacked.
    /// </summary>
    public enum REASON
    {
        NONE = 0,
    }

    /// <summary>
    /// The gathering the host is doing.
    /// </summary>
    public class GatherInfo
    {
        public UECounter cntStart = new UECounter();
        public bool isGathering;
    }

    /// <summary>
    /// The furniture the host interacts with in a home.
    /// </summary>
    public class FurnitureInteractInfo
    {
        public int hangInteractId;
        public bool mInInteraction;

        public bool isInFurnitureInteraction()
        {
            return mInInteraction;
        }
    }

    /// <summary>
    /// Casts the host's skills: checks the target and sends the cast.
    /// </summary>
    public class SkillHandler
    {
        UEHostPlayer mHost;

        public SkillHandler(UEHostPlayer host)
        {
            mHost = host;
        }

        /// <summary>
        /// Casts the learned skill idSkill on the selected target: false when the host lacks the
        /// skill, it is not ready (cool-down) or the host cannot act now.
        /// </summary>
        public bool CastSkill(int idSkill, bool combo, int comboIndex, bool showHint)
        {
            UEHostUserSkill hostSkill = UEGlobal.GetHostUserSkill();
            UESkill skill = hostSkill != null ? hostSkill.GetSkill(idSkill) : null;
            if (skill == null || !skill.ReadyToCast() || mHost.IsDead() || mHost.InQTEState)
            {
                return false;
            }
            long idTarget = mHost.GetSelTarget();
            UEC2SCmd.CmdCastSkill(idSkill, idTarget, comboIndex);
            mHost.EnterPrepareFighting();

            // the first process of the skill shows on the host, aimed at the target
            UEObject target = idTarget != 0 ? UEGlobal.GetObject(idTarget, 0, false) : null;
            GNETSKILL.EventParamPerform param = new GNETSKILL.EventParamPerform();
            param.skill = skill;
            param.nPerform = 0;
            param.idTarget = idTarget;
            param.castPos = target != null ? target.GetPos() : mHost.GetPos();
            param.movePos = UEGlobal.INVALID_POS;
            param.dwDuration = (uint)Mathf.Max(0, skill.GetActTime(0));
            mHost.FSM.SkillVisual.ShowSkillVisual(param);
            return true;
        }

        /// <summary>
        /// The target is within the skill's reach of the host: the skill tables carry no cast
        /// range, so the reach is both touch radii, measured to the target's server position.
        /// </summary>
        public bool CanSkillTouchTarget(UESkill skill, UEObject target, bool tracing = false)
        {
            if (skill == null || target == null)
            {
                return false;
            }
            float dist = BelraVex.UEMathUtil.MagnitudeH(mHost.GetPos() - target.GetServerPos());
            return dist <= mHost.TouchRadius + target.TouchRadius;
        }

        /// <summary>
        /// The id of the nearest living enemy NPC within the robot's fight range; 0 for none.
        /// </summary>
        public long AutoSelectTarget()
        {
            UENPCMan npcMan = UEGlobal.GetNPCMan();
            UERobot robot = UEGlobal.GetRobot();
            if (npcMan == null || robot == null)
            {
                return 0;
            }
            UENPC npc = npcMan.FindNearestEnemyNPC(mHost, robot.GetCurFightRange());
            return npc != null ? npc.NID : 0;
        }

        /// <summary>
        /// Walks up to the target, then casts the skill on it (the cast instruction runs on arrival).
        /// </summary>
        public void DoSkillTraceCast(UESkill skill, long idTarget)
        {
            UEHostInstr instr = new UEHostInstr(UEHostInstr.INSTR_TYPE.INSTR_CASTSKILL);
            instr.SetSkillCastParam(skill, idTarget);
            mHost.FSM.AfterMoveInstr = instr;
            mHost.FSM.OnEvent(EVENT_ID.EVENT_HP_TRACE);
        }
    }

    public E_BIND_MODE BindMode;
    public bool BornInSight;
    public int Branch;
    /// <summary>
    /// The host may start the work now.
    /// </summary>
    public bool CanDo(UEHostPlayer.CANDO_WORK cando)
    {
        // nothing while dead, in a QTE, being carried elsewhere or controlled
        if (IsDead() || InQTEState || mTransporting || FSM.GetCurStateAs_Controlled() != null)
            return false;
        return true;
    }

    /// <summary>
    /// Whether the host may wear a piece: its profession, gender and level must fit, and the piece
    /// worn now in its slot must not hold more gems, or a soul of more stars, than it takes.
    /// </summary>
    public UEIvtrEquip.EQUIP_STATE CanUseEquipment(UEIvtrEquip equip)
    {
        if (equip == null || equip.DBEssence == null)
        {
            return UEIvtrEquip.EQUIP_STATE.ERROR;
        }
        if (!equip.CanEquippedToProf(Profession))
        {
            return UEIvtrEquip.EQUIP_STATE.PROF;
        }
        if (!equip.CanEquippedToGender(Gender))
        {
            return UEIvtrEquip.EQUIP_STATE.GENDER;
        }
        if (Level < equip.LevelReq)
        {
            return UEIvtrEquip.EQUIP_STATE.LEV;
        }
        UEInventory equipment = UEGlobal.GetHostEquipment();
        UEIvtrEquip worn = equipment != null ? equipment.GetItem((int)equip.GetEquipSlot()) as UEIvtrEquip : null;
        if (worn != null && worn != equip)
        {
            if (worn.GetNowGemNum() > equip.MaxGemSlotNum)
            {
                return UEIvtrEquip.EQUIP_STATE.LESS_GEM_SLOT;
            }
            if (worn.GetInlaySoulStar() > equip.SoulStarLimit)
            {
                return UEIvtrEquip.EQUIP_STATE.LESS_SOUL_STAR;
            }
        }
        return UEIvtrEquip.EQUIP_STATE.OK;
    }

    /// <summary>
    /// Changes to line lineId: the server list keeps the change (so the half logout that takes the
    /// role off its line does not go back to the role list) and the relogin on that line is sent;
    /// PlayerChangeLine_Re puts the host on it.
    /// </summary>
    public void ChangeLine(int lineId)
    {
        UEServerMan serverMan = UEGlobal.GetServerListMan();
        serverMan.ChangeLine = true;
        serverMan.ChangeLineID = lineId;
        serverMan.ChangeCharID = CID;
        UEC2SDlv.ReLogin(CID, lineId);
    }

    public UECounter CntPrepareFighting = new UECounter();
    /// <summary>
    /// The server corrects the host's path move: path pathTid, segment segmentIndex, elapsedMs milliseconds of it gone.
    /// </summary>
    public void CorrectPathMove(int pathTid, int segmentIndex, int elapsedMs)
    {
        StartPathMove(pathTid, segmentIndex);
        UEHostStatePathMove state = FSM.GetCurStateAs_PathMove();
        if (state != null)
        {
            state.TimeAcc = elapsedMs;
        }
    }

    public int CurHP;
    public int CurMP;
    public bool DieInSight;
    public bool DoHaveBuff(uint buffId)
    {
        return GetBuffInfo(buffId) != null;
    }

    // the host no longer uses a piece of furniture
    public void EndFurnitureInteraction()
    {
        furnitureInteract.mInInteraction = false;
    }

    /// <summary>
    /// The host takes its fighting stance; the prepare counter starts again.
    /// </summary>
    public void EnterPrepareFighting()
    {
        PrepareFighting = true;
        CntPrepareFighting.Reset();
    }

    public uint[] Equips;
    public UEHostDef.HostProp ExtProp;
    public UEHostFSM FSM;
    public int Fatigue;
    public int FatigueClearTimes;
    public bool Fighting;
    public uint Flowers;
    public GatherInfo GatherParam = new GatherInfo();
    /// <summary>
    /// The model that shows the host now (its body; withMount: the mount's counts too, the host has none).
    /// </summary>
    public BelraVex.UEActorEntity GetActiveEntity(bool withMount)
    {
        return PlayerEntity;
    }

    public BuffInfo GetBuffInfo(uint buffId)
    {
        if (LstBuffInfo == null)
        {
            return null;
        }
        for (int i = 0; i < LstBuffInfo.Count; i++)
        {
            if (LstBuffInfo[i] != null && (uint)LstBuffInfo[i].id == buffId)
            {
                return LstBuffInfo[i];
            }
        }
        return null;
    }

    // the emoticon set the host's chat lines use; the first set, as no choice of another is kept
    private byte mCurEmotionSet = 0;

    public byte GetCurEmotionSet()
    {
        return mCurEmotionSet;
    }

    public sbyte GetCurPKMask()
    {
        return mPkMask;
    }

    public UELeague GetLeague()
    {
        return mLeague;
    }

    /// <summary>The host's league id; 0 for none.</summary>
    public int GetLeagueID()
    {
        return mLeague != null ? (int)mLeague.GetId() : 0;
    }

    /// <summary>
    /// The speed the server gave: the mount's when riding, else the run speed.
    /// </summary>
    public float GetMoveSpeed()
    {
        if (ExtProp == null)
            return 0f;
        return MountID != 0 ? ExtProp.mountSpeed : ExtProp.runSpeed;
    }

    public int GetReputaionByIndex(UEHostDef.ReputationIndex reputationIndex)
    {
        int index = (int)reputationIndex;
        return Reputation != null && index >= 0 && index < Reputation.Length ? Reputation[index] : 0;
    }

    // the shape the host's servant shows; 0 with no servant out or no shape
    public uint GetServServantShapeID()
    {
        return Servant != null && Servant.ShapeConf != null ? Servant.ShapeConf.id : 0;
    }

    /// <summary>
    /// The template of the weapon the host wears (0 for none): as shown (the last equipment the
    /// server sent), or read from the equipment pack now when fromPack is set.
    /// </summary>
    public uint GetWeaponID(bool fromPack = false)
    {
        if (fromPack)
        {
            UEInventory equipment = UEGlobal.GetHostEquipment();
            UEIvtrItem weapon = equipment != null ? equipment.GetItem((int)EQUIPMENT_SLOT.WEAPON) : null;
            return weapon != null ? weapon.Tid : 0;
        }
        return Equips != null && Equips.Length > (int)EQUIPMENT_SLOT.WEAPON ? Equips[(int)EQUIPMENT_SLOT.WEAPON] : 0;
    }

    public void HandleTeamDungeonError(GNET.NET_ERROR error, long instanceKey, int zoneId, int instanceId)
    {
        // a team dungeon (instance instanceId of key instanceKey, zone zoneId) could not be opened: the server's reason
        if (error != GNET.NET_ERROR.ERROR_SUCCESS)
        {
            UEGlobal.NotifyNetError(error, false);
        }
    }

    /// <summary>
    /// The host got amount life from healerId (no more than its maximum; nothing when dead).
    /// </summary>
    public void Healed(long healerId, int amount)
    {
        if (IsDead())
            return;
        CurHP = Math.Min(MaxHP, CurHP + amount);
    }

    public int HelpSacrificeTime;
    public uint HorcruxId;
    public UEHostDef.HostBaseProp HostBaseProp;
    public bool InFreePVP;
    public bool InQTEState;
    public bool InSanctuary;
    /// <summary>
    /// Who the host is, as the server sent it on entering the world.
    /// </summary>
    public void Init(UEGSS2CSelfInfo selfInfo)
    {
        CID = selfInfo.cid;
        Name = UEDataUtil.UnmarshalString(selfInfo.name);
        Profession = selfInfo.prof;
        Gender = selfInfo.gender;
        Level = selfInfo.level;
    }

    /// <summary>
    /// The host walks by itself: toward the goals of the auto move agent, or to an object.
    /// </summary>
    public bool IsAutoMoving()
    {
        return FSM.curState is UEHostStateAutoMove || FSM.curState is UEHostStateTrace;
    }

    /// <summary>
    /// The automatic move goes to an object (an NPC, a mine ...) to act on it there.
    /// </summary>
    public bool IsAutoTracing()
    {
        return IsAutoMoving() && FSM.AfterMoveInstr != null && FSM.AfterMoveInstr.idTarget != 0;
    }

    public bool IsDead()
    {
        return FSM != null && FSM.curState is UEHostStateDead;
    }

    /// <summary>
    /// The host may attack the player elsePlayer.
    /// </summary>
    public bool IsEnemyElsePlayer(UEElsePlayer elsePlayer, out UEHostPlayer.REASON reason)
    {
        reason = REASON.NONE;
        if (elsePlayer == null || elsePlayer.CurHP <= 0)
            return false;
        // the one the host duels, or anyone while the host forces attacks
        if (DuelInfo.DuelState == DUEL_INFO.DUEL_STATE.STATE_IN_DUEL && DuelInfo.DuelTarget == elsePlayer.CID)
            return true;
        return mPkMask == 1;
    }

    /// <summary>
    /// The host may attack the NPC: a living monster.
    /// </summary>
    public bool IsEnemyNPC(UENPC npc)
    {
        return npc != null && npc.IsMonsterNPC() && npc.CurHP > 0;
    }

    /// <summary>
    /// The server's stage gives extra experience (its enhance ratio is above none).
    /// </summary>
    public bool IsInExpSpeedUp()
    {
        return ServerExpRatio > 0;
    }

    public bool IsInLeagueWarState()
    {
        return DoHaveState((ulong)UEPlayerDef.PLAYER_STATES.ST_LWAR);
    }

    // riding in the wedding car (UEWeddingCar puts the couple in the parade state)
    public bool IsInParade()
    {
        return FSM != null && FSM.curState != null && FSM.curState.idState == STATE_ID.STATE_WEDDINGPARADE;
    }

    public bool IsPathMoving()
    {
        return DoHaveState((ulong)UEPlayerDef.PLAYER_STATES.PATH_MOVING);
    }

    public bool IsTracingMine()
    {
        return IsAutoTracing() && FSM.AfterMoveInstr.instrType == UEHostInstr.INSTR_TYPE.INSTR_MINE;
    }

    /// <summary>
    /// The host is changed into a shape, whose skills it uses.
    /// </summary>
    public bool IsUsingShapedSkill()
    {
        return ChangedShapeConf != null;
    }

    /// <summary>
    /// The host was killed by killerId (autoRevive: it comes back by itself): it leaves the fight and lies dead.
    /// </summary>
    public void Killed(long killerId, bool autoRevive)
    {
        CurHP = 0;
        Fighting = false;
        PrepareFighting = false;
        DieInSight = true;
        if (FSM.OnEvent(EVENT_ID.EVENT_DEAD) == EVENT_RET.NORESPONSE)
        {
            FSM.ChangeCurState(STATE_ID.STATE_DEAD, EVENT_ID.EVENT_DEAD);
        }
        // in the dead state the event plays the death action
        FSM.OnEvent(EVENT_ID.EVENT_DEAD);
    }

    /// <summary>
    /// The host leaves its fighting stance; false when it was not in it.
    /// </summary>
    public bool LeavePrepareFighting()
    {
        if (!PrepareFighting)
            return false;
        PrepareFighting = false;
        if (!IsDead())
        {
            PlayStandAction(false, false);
        }
        return true;
    }

    public List<BuffInfo> LstBuffInfo;
    public int MaxActiveEffectLvl;
    public int MaxEffectLvl;
    public int MaxHP;
    public int MaxMP;
    public BelraVex.UEActorEntity MountEntity;
    /// <summary>
    /// Walks by itself to pos on map instanceId (the agent finds the route, across maps), then runs afterInstr
    /// there; showNotify shows why no route was found. False when the host cannot go.
    /// </summary>
    public bool NavToPos(Vector3 pos, int instanceId, UEHostInstr afterInstr = null, bool showNotify = false, bool a4 = false, bool a5 = false)
    {
        UEAutoMoveAgent agent = UEGlobal.GetAutoMoveAgent();
        UEWorld world = UEGlobal.GetCurWorld();
        if (agent == null || world == null || IsDead())
        {
            return false;
        }
        if (!agent.FindPathToPos(world.InstanceID, GetPos(), instanceId, pos, showNotify))
        {
            return false;
        }
        if (afterInstr == null)
        {
            afterInstr = new UEHostInstr(UEHostInstr.INSTR_TYPE.INSTR_UNKNOWN);
        }
        afterInstr.destInstanceID = instanceId;
        afterInstr.targetPos = pos;
        FSM.AfterMoveInstr = afterInstr;
        return FSM.OnEvent(EVENT_ID.EVENT_HP_AUTOMOVE) == EVENT_RET.PROCESSED;
    }

    /// <summary>
    /// One frame of the host's own walk toward dest at its move speed (metres a second), facing
    /// it; true once it stands on dest.
    /// </summary>
    public bool WalkToward(Vector3 dest, uint deltime)
    {
        Vector3 pos = GetPos();
        Vector3 delta = dest - pos;
        float dist = delta.magnitude;
        float step = GetMoveSpeed() * deltime * 0.001f;
        if (dist <= step)
        {
            SetPos(dest);
            return true;
        }
        SetDir(new Vector3(delta.x, 0f, delta.z));
        SetPos(pos + delta * (step / dist));
        return false;
    }

    /// <summary>
    /// The host's own walk reached its goal. The after-move instruction counts down its wait
    /// (false while it still waits); then the host traces its object when that is not in reach
    /// yet, or else stands and the instruction runs.
    /// </summary>
    public bool EndAutoMove(uint deltime)
    {
        UEHostInstr instr = FSM.AfterMoveInstr;
        if (instr != null)
        {
            instr.Tick(deltime);
            if (!instr.IsReady())
                return false;
            if (!(FSM.curState is UEHostStateTrace) && UEGlobal.GetObject(instr.idTarget) != null && !instr.CanTouchTarget(true))
            {
                FSM.ChangeCurState(STATE_ID.STATE_TRACE, EVENT_ID.EVENT_HP_TRACE);
                return true;
            }
        }
        FSM.AfterMoveInstr = null;
        FSM.ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
        if (instr != null && instr.CanTouchTarget())
        {
            instr.Excute();
        }
        return true;
    }

    /// <summary>
    /// The server has sent all the host's data (its skins last): the skins that the host's
    /// equipment can unlock are offered as quick actions.
    /// </summary>
    public void OnAllDataReady()
    {
        UEHostUserSkin skins = UEGlobal.GetUserSkin();
        if (skins != null)
        {
            skins.CheckUnlockSkin();
        }
    }

    /// <summary>
    /// The server starts a QTE on the host's path move: the host waits in it and the QTE
    /// buttons show.
    /// </summary>
    public void OnCmdQteNotify(UEGSS2CPlayerQTENotify cmd)
    {
        InQTEState = true;
        UEGlobal.GetUIMan().OpenDialog<DlgQTE>(false);
    }

    /// <summary>
    /// The loading screen closed over the world: the host stands in it (a transfer has ended),
    /// and the dungeon hears of it.
    /// </summary>
    public void OnEnterWorld()
    {
        mTransporting = false;
        UEAutoMoveAgent agent = UEGlobal.GetAutoMoveAgent();
        if (agent != null)
        {
            agent.FinishedOnLoadWorld();
        }
        UEDungeon dungeon = UEGlobal.GetDungeon();
        if (dungeon != null)
        {
            dungeon.OnEnterWorld();
        }
    }

    /// <summary>
    /// The server stopped the host's skill: its showing stops.
    /// </summary>
    public void OnGSCmdStopSkill(UEGSS2CStopSkill cmd)
    {
        if (FSM.SkillVisual != null)
        {
            FSM.SkillVisual.StopSkill(true);
        }
    }

    public void OnMsgSetExtentProp(UEGSS2COwnExtProp cmd)
    {
        // the host's own fight figures, as the server computed them
        UEHostDef.HostProp prop = ExtProp;
        MaxHP = cmd.maxHp;
        prop.dmgHigh = cmd.dmgHigh;
        prop.dmgLow = cmd.dmgLow;
        prop.propDmg = cmd.propDmg ?? new int[0];
        prop.def = cmd.def;
        prop.attack = cmd.attack;
        prop.armor = cmd.armor;
        prop.luckDmgRate = cmd.luckDmgRate;
        prop.critRate = cmd.critRate;
        prop.impairCritRate = cmd.impairCritRate;
        prop.critDmgRatio = cmd.critDmgRatio;
        prop.impairCritDmgRatio = cmd.impairCritDmgRatio;
        prop.hpGen = cmd.hpGen ?? new int[0];
        prop.master = cmd.master ?? new int[0];
        prop.resist = cmd.resist ?? new int[0];
        prop.rout = cmd.rout;
        prop.block = cmd.block;
        prop.impale = cmd.impale;
        prop.fortitude = cmd.fortitude;
        prop.strength = cmd.strength;
        prop.agility = cmd.agility;
        prop.intelligence = cmd.intelligence;
        prop.belief = cmd.belief;
        prop.constitution = cmd.constitution;
        prop.attack_master = cmd.attack_master;
        prop.attack_resist = cmd.attack_resist;
        prop.IsInited = true;
    }

    /// <summary>
    /// The line changed: the host stands in the new line, no move goes on, no change is pending.
    /// </summary>
    public void OnPlayerChangeLine_Re()
    {
        mTransporting = false;
        if (IsAutoMoving())
        {
            FSM.ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
        }
        UEGlobal.GetServerListMan().ResetChangeLineInfo();
    }

    /// <summary>
    /// The server put the host at pos facing dir; stand: it stands there.
    /// </summary>
    public void OnResetHostPosDir(Vector3 pos, Vector3 dir, bool stand)
    {
        SetPos(pos);
        SetServerPos(pos);
        SetDir(dir);
        if (stand && !IsDead())
        {
            FSM.ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
        }
    }

    /// <summary>
    /// The stand action, the fighting one while fighting (restart: from its start, queue: after the current).
    /// </summary>
    public void PlayStandAction(bool restart, bool queue)
    {
        PlayAction(Fighting || PrepareFighting ? UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_STAND : UEPlayerDef.PLAYER_ACTION.ACT_STAND, restart, queue);
    }

    public bool PrepareFighting;
    // the level kept when a dungeon starts, to tell the levels gained in it
    public int RecordedLevel { get; private set; }

    /// <summary>
    /// Keeps the host's level now (a dungeon starts).
    /// </summary>
    public void RecordPlayerLevel()
    {
        RecordedLevel = Level;
    }

    public int RenameTime;
    public int[] Reputation;
    public int ReputationFlag;
    /// <summary>
    /// The host is no longer in a sanctuary (it left the place).
    /// </summary>
    public void ResetSanctuary()
    {
        InSanctuary = false;
    }

    /// <summary>
    /// The host came back to life: it stands again.
    /// </summary>
    public void Revive(UEGSS2CPlayerRevive cmd)
    {
        DieInSight = false;
        FSM.ChangeCurState(STATE_ID.STATE_STAND, EVENT_ID.EVENT_STAND);
    }

    public int Revive_Delay;
    public int Revive_Times;
    public int ServerEffectLvl;
    public int ServerExpRatio;
    public int ServerStage;
    /// <summary>
    /// The host's base figures and those of each profession, as the server computed them.
    /// </summary>
    public void SetBaseProp(UEGSS2CSelfBaseProp cmd)
    {
        if (cmd.host_prop != null)
        {
            HostBaseProp = cmd.host_prop;
        }
        SpecialBaseProps = cmd.special_props;
    }

    public void SetMaxActiveEffectLv(int level)
    {
        MaxActiveEffectLvl = level;
    }

    public void SetMaxEffectLv(int level)
    {
        MaxEffectLvl = level;
    }

    public void SetPkMask(bool on)
    {
        mPkMask = (sbyte)(on ? 1 : 0);
    }

    /// <summary>
    /// transporting false ends a transport that did not happen (a refused change of line): no change of line is pending.
    /// </summary>
    public void SetTransporting(bool transporting)
    {
        mTransporting = transporting;
        if (!transporting)
        {
            UEGlobal.GetServerListMan().ResetChangeLineInfo();
        }
    }

    /// <summary>
    /// The server put the host in skin skinId: the skin page follows.
    /// </summary>
    public override void SetNewSkin(uint skinId)
    {
        SkinID = skinId;
        DlgSkin dlg = UEGlobal.GetUIMan().GetDialog<DlgSkin>();
        if (dlg != null)
        {
            dlg.UpdateView();
        }
    }

    /// <summary>
    /// A dead host is offered to revive (the revive dialog), once.
    /// </summary>
    public void ShowRevive()
    {
        if (!IsDead())
        {
            return;
        }
        DlgRevive dlg = UEGlobal.GetUIMan().GetDialog<DlgRevive>();
        if (dlg == null || !dlg.IsShow())
        {
            UEGlobal.GetUIMan().OpenDialog<DlgRevive>();
        }
    }

    public UEHostDef.SpecialBaseProp[] SpecialBaseProps;
    /// <summary>
    /// The server moves the host along segment segmentIndex of the scene's path pathTid.
    /// </summary>
    public void StartPathMove(int pathTid, int segmentIndex)
    {
        UEHostStatePathMove state = FSM.GetState(STATE_ID.STATE_PATHMOVE) as UEHostStatePathMove;
        state.PathTid = pathTid;
        state.PathSegment = segmentIndex;
        state.TimeAcc = 0;
        FSM.OnEvent(EVENT_ID.EVENT_SERVMOVE);
    }

    /// <summary>
    /// Every action but the death one stops.
    /// </summary>
    public void StopActionExceptDeath()
    {
        if (PlayerEntity == null)
            return;
        PlayerEntity.StopChannelAction(BelraVex.UEACTIONLAYER.STANDBY_LAYER);
        PlayerEntity.StopChannelAction(BelraVex.UEACTIONLAYER.MOVE_LAYER);
        PlayerEntity.StopChannelAction(BelraVex.UEACTIONLAYER.SKILL_LAYER);
    }

    public long StoreExp;
    /// <summary>
    /// The user (or the robot for it) selects targetId as the target: the host's selection changes (a
    /// cast names its target itself).
    /// </summary>
    public void UCSelectTarget(long targetId, bool a1 = false)
    {
        SetSelTarget(targetId);
    }

    public void UNSelectTarget()
    {
        SetSelTarget(0);
    }

    // the target frame shows while the host has a target
    public override void SetSelTarget(long id)
    {
        base.SetSelTarget(id);
        UIManager uiMan = UEGlobal.GetUIMan();
        if (uiMan != null && id != 0)
        {
            uiMan.OpenDialog<DlgTargetMain>(false);
        }
        else if (uiMan != null)
        {
            uiMan.CloseDialog<DlgTargetMain>();
        }
    }

    /// <summary>
    /// The equipment the host shows is what it wears now (one template a slot, 0 for none) at the
    /// effect level effectLevel the server sent.
    /// </summary>
    public void UpdateEquipSkins(int effectLevel)
    {
        ServerEffectLvl = effectLevel;
        UEInventory equipment = UEGlobal.GetHostEquipment();
        for (int i = 0; i < Equips.Length; i++)
        {
            UEIvtrItem item = equipment != null ? equipment.GetItem(i) : null;
            Equips[i] = item != null ? item.Tid : 0;
        }
    }

    public uint WingID;

    // the wing the host wears (the server's wing info); its shape keeps the transform's look
    public override void SetWing(uint wingId, PLAYER_TRANSFORM_CONFIG shape)
    {
        WingID = wingId;
    }
    public FurnitureInteractInfo furnitureInteract = new FurnitureInteractInfo();
    // on another player's multi-seat mount, or with others on the host's one
    public bool isRidingMultiMountWithOther()
    {
        if (MultiMountLeader == 0)
        {
            return false;
        }
        UEHostUser user = UEGlobal.GetHostUser();
        return MultiMountLeader != CID || (user != null && user.HostMount.GetMultiMountMemberNum() > 0);
    }

    public bool is_return_role;
    public int last_return_time;
    public SkillHandler skillHandeler;
    public int skillToCast;

    public enum CANDO_WORK
    {
        AUTOMOVE,
    }

    public enum PRO
    {
        Archer,
        Dancer,
        Rogue,
        Warrior,
        Wizard,
    }
}
