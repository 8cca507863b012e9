/*
 * Tracks sign-up and matchmaking for one kind of team platform, keeping one RegisterInfo per
 * instance id in RegisterInfoList. Requests go out through the Do methods. The server replies
 * arrive in the Re methods, which create, update or drop entries and move their state from
 * Registered through MatchOk, Ready and AllReady. DungeonCancel is the shared exit: it either
 * rolls an entry back to Registered or removes it, then re-picks MatchOkInfo, the entry that owns
 * the match prompt. Tick expires unanswered matches and paces queued kill commands into a dialog,
 * and static helpers map platform or dungeon types to their manager instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;

public class UETeamPlatformBaseMan
{
    /// <summary>
    /// The numeric values differ from PlatformType: ACTIVITY_INSTANCE and RANDOM_INSTANCE sit at 1
    /// and 2 here, so ARENA_INSTANCE is 3 in this enum but 1 in PlatformType, and a numeric cast
    /// between the two does not keep the meaning.
    /// </summary>
    public enum ClientPlatformType
    {
        TEAM_INSTANCE,     // 组队副本
        ACTIVITY_INSTANCE, // 活动副本
        RANDOM_INSTANCE,   // 随机副本
        ARENA_INSTANCE,    // 竞技场副本
        Battle_INSTANCE,   //勇者战场副本
        CHAORS_WAR_INSTANCE,  // 混乱战场副本
        BLOOD_INSTANCE,  // 血色城堡副本
        TRANSFORM_INSTANCE,  // 变身副本
        TEAMLEADER = TEAM_INSTANCE,  // the main menu's name of a team sign-up
    };

    /// <summary>
    /// Used to address server requests and, through COUNT, as the loop bound in
    /// IsHaveAnyTeamDungeonMatchRegistered; a value added before COUNT also needs a branch in
    /// GetTeamPlatformManByType to be found.
    /// </summary>
    public enum PlatformType
    {
        TEAM_INSTANCE = 0,  
        ARENA_INSTANCE,
        BATTLE_INSTANCE,
        CHAORS_WAR_INSTANCE,
        BLOOD_INSTANCE,
        TRANSFORM_INSTANCE,
        COUNT
    };

    /// <summary>
    /// Entries move from UnRegister to Registered on a register reply, to MatchOk on a match
    /// invite, to Ready or AllReady as members accept, and back to Registered or UnRegister through
    /// DungeonCancel.
    /// </summary>
    public enum TeamPlatform_STATE
    {
        UnRegister = 0,
        Registered,
        MatchOk,
        Ready,
        AllReady,
        None = UnRegister,  // the arena dialog's name of no sign-up
    };

    /// <summary>Sign-up states under the main menu's names: a timed-out sign-up is back to UnRegister.</summary>
    public static class RegistState
    {
        public const TeamPlatform_STATE OUT_TIME = TeamPlatform_STATE.UnRegister;
    }

    // 注册相关
    public class RegisterInfo
    {
        /// <summary>
        /// Key of the entry; every lookup in this class matches on it.
        /// </summary>
        public uint                instanceId;
        /// <summary>
        /// Set from UETimeUtil.GetTime when the register reply arrives.
        /// </summary>
        public int                 BeginTime;
        public ClientPlatformType  type;
        public TeamPlatform_STATE  state;

        /// <summary>
        /// Taken from UETimeUtil.GetMilliSecond at the match invite; Tick divides the elapsed
        /// difference by 1000 before comparing it with TimeOut.
        /// </summary>
        public uint               MatchBeginTime;
        public float              TimeOut;
        public long	              TeamId;
        public int                PoolId;    // 记录本次申请所在选择的列表（选项1和选项2）
        public sbyte              RandomType;// 由选到随机匹配时，记录匹配类型具体选选项1,或者2

        /// <summary>
        /// MatchOKRe replaces this vector with the invite's member list, and MemberStatusRe
        /// compares its Count with the accepted plus waiting members.
        /// </summary>
        public GNET.Common.RpcDataVector<GNET.Rpcdata.PlatformMemberInfo> Memberlist = new GNET.Common.RpcDataVector<GNET.Rpcdata.PlatformMemberInfo>();
        public GNET.Common.RpcDataVector<GNET.Rpcdata.PlatformMemberInfo> Acceptlist = new GNET.Common.RpcDataVector<GNET.Rpcdata.PlatformMemberInfo>();
        public GNET.Common.RpcDataVector<GNET.Rpcdata.PlatformMemberInfo> Waitlist = new GNET.Common.RpcDataVector<GNET.Rpcdata.PlatformMemberInfo>();

        public RegisterInfo()
        {
            
        }

        /// <summary>
        /// Each list is null-checked since MatchOKRe and MemberStatusRe replace these vectors with
        /// ones taken from server packets.
        /// </summary>
        public void ClearMatchInfo()
        {
            if (Memberlist != null)
            {
                Memberlist.Clear();
            }
            if (Acceptlist != null)
            {
                Acceptlist.Clear();
            }
            if (Waitlist != null)
            {
                Waitlist.Clear();
            }
        }
    }

    /// <summary>
    /// Period of mKillShowCounter, so queued kill commands are shown at most one per counter cycle.
    /// </summary>
    public const int durationTime = 3000;//3秒

    /// <summary>
    /// FIFO of kill commands fed by AddInfo and drained one at a time in Tick.
    /// </summary>
    protected Queue<UEGSCmd> mCellQueue = new Queue<UEGSCmd>();

    protected UECounter mKillShowCounter = new UECounter();

    public UETeamPlatformBaseMan(PlatformType type)
    {
        mPlatformType = type;
        mKillShowCounter.period = durationTime;
    }

    /// <summary>
    /// Drops queued kill commands and all register entries; MatchOkInfo is left as it is.
    /// </summary>
    public virtual void ClearAllInfo()
    {
        mCellQueue.Clear();
        RegisterInfoList.Clear();
    }

    /// <summary>
    /// The base rule allows every sign-up; subclasses override it to add conditions.
    /// </summary>
    public virtual bool CheckCanRegister(uint instanceId)
    {
        return true;
    }

    /// <summary>
    /// randomRegiste is passed to the server unchanged; the local entry is created only when
    /// RegisterRe answers.
    /// </summary>
    public virtual void DoRegister(uint instanceId ,int randomRegiste = 0) 
    {
        UEC2SDlv.TeamPlatformRegister(instanceId, mPlatformType, randomRegiste);
    }

    /// <summary>
    /// Reuses the entry for p.tid if one exists, so repeated replies add no duplicates; a reused
    /// entry keeps its match lists and TeamId.
    /// </summary>
    public virtual void RegisterRe(PlatformRegister_Re p)
    {
        RegisterInfo info = GetRegisterInfo((uint)p.tid);
        if (info == null)
        {
            info = new RegisterInfo();
            RegisterInfoList.Add(info);
        }
       
        info.instanceId = (uint)p.tid;
        info.BeginTime  = UETimeUtil.GetTime();
 
        info.state      = TeamPlatform_STATE.Registered;
        info.PoolId     = p.pool_id;
        info.RandomType = p.random_register;
    }

    public virtual void DoRegisterCancel(uint InstanceInfo)
    {
        UEC2SDlv.TeamPlatformCancel(InstanceInfo, mPlatformType);
    }

    /// <summary>
    /// The entry is removed, not rolled back; the waiting dialog is refreshed only while it is
    /// shown.
    /// </summary>
    public virtual void RegisterCancelRe(PlatformCancel_Re re)
    {
         DungeonCancel((uint)re.tid, false);

         DlgTeamWaiting dlg = UEGlobal.GetUIMan().GetDialog<DlgTeamWaiting>();
         if (dlg != null && dlg.IsShow())
         {
            dlg.UpdateTeamInfo();
         }
    }
    /// <summary>
    /// A reply for an instance with no entry is logged and ignored. MatchOkInfo is claimed only
    /// when no other entry holds it, so when two matches arrive the first keeps the prompt; only
    /// the team-instance manager opens DlgTeamMatch here.
    /// </summary>
    public virtual void MatchOKRe(PlatformTeamInvite teamInvite)
    {

        RegisterInfo info = GetRegisterInfo((uint)teamInvite.tid);
        if (info == null)
        {
            BelraVex.UELogMan.LogError("ERRO team match ok,but can not find the regist info which match ok", BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }
        info.instanceId = (uint)teamInvite.tid;
        info.Memberlist = teamInvite.member_list;
        info.MatchBeginTime = UETimeUtil.GetMilliSecond();
        info.TimeOut        = teamInvite.timeout;

        info.TeamId = teamInvite.wait_team_id;
        info.state = TeamPlatform_STATE.MatchOk;
        info.PoolId = teamInvite.pool_id;
        DlgTeamWaiting dlg = UEGlobal.GetUIMan().GetDialog<DlgTeamWaiting>();
        if (dlg != null)
        {
            dlg.UpdateTeamInfo();
        }
        if (MatchOkInfo == null)
        {
            MatchOkInfo = info;
            if (mPlatformType == PlatformType.TEAM_INSTANCE)
            {
                UEGlobal.GetUIMan().OpenDialog<DlgTeamMatch>(false);
            }
        }
    }

    /// <summary>
    /// A decline removes the local entry at once, without waiting for a server reply; an accept
    /// leaves the state change to MemberStatusRe.
    /// </summary>
    public virtual void DoMatchEnter(bool isAgree, uint tid, long teamId, int poolId)
    {
        UEC2SDlv.TeamPlatformEnter(isAgree, tid, teamId, mPlatformType, poolId);
        if (!isAgree)
        {
            DungeonCancel(tid, false);
        }
    }

    /// <summary>
    /// Accepted plus waiting counts must equal the member list size. An empty or mismatched status
    /// means the match fell apart, so a MatchOk or Ready entry goes back to Registered and its
    /// match lists are emptied.
    /// </summary>
    public virtual void MemberStatusRe(PlatformTeamInviteStatusNotify notify)
    {
        RegisterInfo info = GetRegisterInfo((uint)notify.tid);
        if (info == null)
        {
            BelraVex.UELogMan.LogError("MemberStatusRe: can not find registerinfo", BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }
        info.Acceptlist = notify.accept_list;
        info.Waitlist = notify.wait_list;
        info.PoolId = notify.pool_id;
        int iSize = info.Acceptlist.Count + info.Waitlist.Count;
        if (info.Memberlist == null || iSize == 0 || iSize != info.Memberlist.Count)
        {
            if (info.state == TeamPlatform_STATE.MatchOk || info.state == TeamPlatform_STATE.Ready)
            {
                info.state = TeamPlatform_STATE.Registered;
                DungeonCancel(info.instanceId, true);
            }
            info.ClearMatchInfo();
            
        }
        else if (info.Acceptlist != null)
        {
            // Only the host player's own place in the accept list changes the state. Example: five
            // members, with the host among three accepted and two waiting, gives Ready; once all
            // five accept and none wait, Acceptlist.Count equals iSize and the state becomes
            // AllReady.
            for (int i = 0; i < info.Acceptlist.Count; i++)
            {
                GNET.Rpcdata.PlatformMemberInfo memberInfo = info.Acceptlist[i] as GNET.Rpcdata.PlatformMemberInfo;
                if (memberInfo != null && memberInfo.roleid == UEGlobal.GetHostPlayerID())
                {
                    //自己是已经接受状态
                    if (info.Acceptlist.Count == iSize)
                    {
                        info.state = TeamPlatform_STATE.AllReady;
                    }
                    else
                    {
                        info.state = TeamPlatform_STATE.Ready;
                    }
                }
            }
        }
    }

    /// <summary>
    /// One member's rejection cancels the whole match locally and removes the entry.
    /// </summary>
    public virtual void MemberRejectRe(PlatformTeamInviteRejectNotify notify)
    {
        RegisterInfo info = GetRegisterInfo((uint)notify.tid);
        if (info == null)
        {
            BelraVex.UELogMan.LogError("MemberRejectRe: can not find registerinfo", BelraVex.LoggerFile.LF_DEFAULT);
            return;
        }

        info.PoolId = notify.pool_id;
        DungeonCancel((uint)notify.tid, false);
    }

    /// <summary>
    /// Enqueues only when canAddIn is true; otherwise the command is dropped.
    /// </summary>
    public virtual void AddInfo(UEGSCmd warInfo, bool canAddIn)
    {
        if (mCellQueue != null && mKillShowCounter != null && canAddIn)
            mCellQueue.Enqueue(warInfo);
    }

    public virtual void Tick(uint delTime)
    {
        for(int i = 0; i < RegisterInfoList.Count; i++)
        {
            if(RegisterInfoList[i].state == TeamPlatform_STATE.MatchOk)
            {
                // Example: MatchBeginTime 10000 and a current 25500 give 15.5, which exceeds a
                // TimeOut of 15, so the entry is set to UnRegister and removed.
                float time = (UETimeUtil.GetMilliSecond() - RegisterInfoList[i].MatchBeginTime) / 1000.0f;
                if(time > RegisterInfoList[i].TimeOut)
                {
                    RegisterInfoList[i].state = TeamPlatform_STATE.UnRegister;
                    DungeonCancel(RegisterInfoList[i].instanceId, false);//超时
                }
            }
        }
       
        // When IncCounter returns true, the counter restarts and one queued command is dequeued
        // into DlgChaosBattleKill; if the dialog does not open, the command stays queued for the
        // next cycle.
        if (mCellQueue != null && mCellQueue.Count > 0 && mKillShowCounter != null)
        {
            if (mKillShowCounter.IncCounter(delTime))
            {
                mKillShowCounter.Reset(false);

                DlgChaosBattleKill dlg = UEGlobal.GetUIMan().OpenDialog<DlgChaosBattleKill>(false);
                if (dlg != null)
                {
                    dlg.Refresh(mCellQueue.Dequeue());
                }
            }
        }
    }
    /// <summary>
    /// Removes only the first entry with this id.
    /// </summary>
    protected virtual void RemoveRegisterInstace(uint tid)
    {
        for (int i = 0; i < RegisterInfoList.Count; i++)
        {
            if (RegisterInfoList[i].instanceId == tid)
            {
                RegisterInfoList.RemoveAt(i);
                break;
            }
        }
    }
    /// <summary>
    /// Unlike GetRegisterState, scans all entries with the id and reports true if any of them is
    /// not UnRegister.
    /// </summary>
    public virtual bool RegisterContain(uint tid)
    {
        for (int i = 0; i < RegisterInfoList.Count; i++)
        {
            if (RegisterInfoList[i].instanceId == tid)
            {
                if (RegisterInfoList[i].state != TeamPlatform_STATE.UnRegister)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public List<RegisterInfo> RegisterInfoList = new List<RegisterInfo>();

    public virtual void ReceiveError(PlatformRegister_Re p)
    {

    }

    /// <summary>
    /// Linear search returning the first entry with the id, or null.
    /// </summary>
    protected virtual RegisterInfo GetRegisterInfo(uint tid)
    {
        for (int i = 0; i < RegisterInfoList.Count; i++)
        {
            if (RegisterInfoList[i].instanceId == tid)
            {
                return RegisterInfoList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// An unknown id reads as UnRegister, the same as no sign-up.
    /// </summary>
    public TeamPlatform_STATE GetRegisterState(uint tid)
    {
        for (int i = 0; i < RegisterInfoList.Count; i++)
        {
            if (RegisterInfoList[i].instanceId == tid)
            {
                return RegisterInfoList[i].state;
            }
        }
        return TeamPlatform_STATE.UnRegister;
    }

    /// <summary>
    /// isRegist true keeps the entry and drops it back to Registered, as when a match breaks up;
    /// false sets UnRegister and removes it. Setting the state first lets the check below release
    /// MatchOkInfo when it pointed at this entry, after which the first remaining MatchOk entry, if
    /// any, takes over the prompt.
    /// </summary>
    protected virtual void DungeonCancel(uint tid,bool isRegist)
    {
        RegisterInfo info = GetRegisterInfo(tid);
        if (info == null)
            return;
        if (isRegist)
        {
            info.state = TeamPlatform_STATE.Registered;
        }
        else
        {
            info.state = TeamPlatform_STATE.UnRegister;
            RemoveRegisterInstace(tid);
        }
        if (MatchOkInfo != null)
        {
            if (MatchOkInfo.state == TeamPlatform_STATE.Registered || MatchOkInfo.state == TeamPlatform_STATE.UnRegister)
            {
                MatchOkInfo = null;
                for (int i = 0; i < RegisterInfoList.Count; i++)
                {
                    if (RegisterInfoList[i].state == TeamPlatform_STATE.MatchOk)
                    {
                        MatchOkInfo = RegisterInfoList[i];
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The entry whose match prompt is current; set in MatchOKRe and re-chosen in DungeonCancel.
    /// </summary>
    public RegisterInfo MatchOkInfo = null;
    private  PlatformType mPlatformType;
    /// <summary>
    /// PlatformType.COUNT and any unmapped value give null.
    /// </summary>
    public static  UETeamPlatformBaseMan GetTeamPlatformManByType(PlatformType type)
    {
         if (type == PlatformType.ARENA_INSTANCE)
         {
             return UEGlobal.GetArenaMan();
         }
         else if (type == PlatformType.TEAM_INSTANCE)
         {
             return UEGlobal.GetTeamDungeonMan();
         }
         else if(type == PlatformType.BATTLE_INSTANCE)
         {
             return UEGlobal.GetBattleMan();
         }
         else if (type == PlatformType.CHAORS_WAR_INSTANCE)
         {
             return UEGlobal.GetChaorsWarMan();
         }
         else if (type == PlatformType.BLOOD_INSTANCE)
         {
             return UEGlobal.GetBloodArenaMan();
         }
         else if (type == PlatformType.TRANSFORM_INSTANCE)
         {
             return UEGlobal.GetPlayerTransformMan();
         }
         return null;
    }

    /// <summary>
    /// Same mapping keyed by dungeon type; unmapped types give null.
    /// </summary>
    public static UETeamPlatformBaseMan GetTeamPlatformManByDungeon(UEDungeon.DUNGEON_TYPE type)
    {
        if (type == UEDungeon.DUNGEON_TYPE.ARENA3V3)
        {
            return UEGlobal.GetArenaMan();
        }
        else if (type == UEDungeon.DUNGEON_TYPE.TEAM)
        {
            return UEGlobal.GetTeamDungeonMan();
        }
        else if (type == UEDungeon.DUNGEON_TYPE.BATTLE)
        {
            return UEGlobal.GetBattleMan();
        }
        else if (type == UEDungeon.DUNGEON_TYPE.CHAOS_WAR)
        {
            return UEGlobal.GetChaorsWarMan();
        }
        else if (type == UEDungeon.DUNGEON_TYPE.BLOODARENA)
        {
            return UEGlobal.GetBloodArenaMan();
        }
        else if(type == UEDungeon.DUNGEON_TYPE.PLAYER_TRANSFORM)
        {
            return UEGlobal.GetPlayerTransformMan();
        }
        return null;
    }
  

    /// <summary>
    /// True if any platform manager has an entry not in UnRegister; null managers are skipped.
    /// </summary>
    public static bool IsHaveAnyTeamDungeonMatchRegistered()
    {
        for (int i = 0; i < (int)PlatformType.COUNT; i++)
        {
            UETeamPlatformBaseMan man = GetTeamPlatformManByType((PlatformType)i);
            if (man != null && man.IsAllUnRegister() == false)
                return true;
        }
        return false;
    }

    public bool IsAllUnRegister()
    {
        for (int i = 0; i < RegisterInfoList.Count; i++)
        {
            if (RegisterInfoList[i].state != TeamPlatform_STATE.UnRegister)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Only Registered counts; MatchOk, Ready and AllReady entries do not.
    /// </summary>
    public bool HaveRegisteredStateInstance() 
    {
        for (int i = 0; i < RegisterInfoList.Count; i++)
        {
            if (RegisterInfoList[i].state == TeamPlatform_STATE.Registered)
                return true;
        }
        return false;
    }
}
