using System;
using System.Collections.Generic;
using UnityEngine;

public class UETaskDef
{
    public class ActiveTask
    {
        public ActiveTask(uint id)
        {
            taskTID = id;
            taskTemp = UEGlobal.GetTaskMan() != null ? UEGlobal.GetTaskMan().GetTaskTempByID(id) : null;
        }



        public bool DoesTaskHasState(uint a0)
        {
            throw new NotImplementedException();
        }

        public uint GetCurrentScore()
        {
            throw new NotImplementedException();
        }

        public bool GetTargetProgressDes(ref string a0, int a1)
        {
            throw new NotImplementedException();
        }

        public void HandleNewTaskOpertation()
        {
            throw new NotImplementedException();
        }

        public void HandleSubTargetCompleteOperation(int a0)
        {
            throw new NotImplementedException();
        }

        public void HandleTaskCompleteOperation()
        {
            throw new NotImplementedException();
        }

        public void HandleTaskFailedOperation()
        {
            throw new NotImplementedException();
        }

        public bool IsNeedGatherMine()
        {
            throw new NotImplementedException();
        }

        public bool IsRenameTask()
        {
            throw new NotImplementedException();
        }

        public bool IsSubTargetFinished(uint a0)
        {
            throw new NotImplementedException();
        }

        public bool IsTaskHelpTransInstance()
        {
            throw new NotImplementedException();
        }

        public long NPCID;
        public void SetSubTargetFinishedState(int a0)
        {
            throw new NotImplementedException();
        }

        public int endTime;
        public List<uint> finishedSubTargetList;
        public int quality;
        public Dictionary<int, int> slotNumMap;
        public List<uint> subTargetIDList;
        public List<long> summonedUniteList;
        public int taskState;
        public uint taskTID;
        public UETaskDef.UETask taskTemp;
        public uint timeLimit;
        public uint timeStampLastIO;
        public uint timeStampReceiveTask;
        public uint timeUsedOnLastIO;

        public class StateFlag
        {
            public const uint TS_FINISHED = 1;
            public const uint TS_SUCCESS = 2;
        }
    }

    public class ActiveTaskList
    {
        public void AddActiveTask(UETaskDef.ActiveTask a0)
        {
            throw new NotImplementedException();
        }

        public void AddAwardTask(uint a0)
        {
            throw new NotImplementedException();
        }

        public void AddBountyFinishData(uint a0, int a1, uint a2)
        {
            throw new NotImplementedException();
        }

        public bool CanGetAchievementAward(uint a0)
        {
            throw new NotImplementedException();
        }

        public void CleanBountyFinishState(uint a0)
        {
            throw new NotImplementedException();
        }

        public void Clear()
        {
            throw new NotImplementedException();
        }

        public List<UETaskDef.ActiveTask> GetActiveBranchTask()
        {
            throw new NotImplementedException();
        }

        public UETaskDef.ActiveTask GetActiveMainTask()
        {
            throw new NotImplementedException();
        }

        public UETaskDef.ActiveTask GetActiveRegionTask(UETaskDef.ReginShowMode a0 = default)
        {
            throw new NotImplementedException();
        }

        public UETaskDef.ActiveTask GetActiveTaskByID(uint a0)
        {
            throw new NotImplementedException();
        }

        public List<uint> GetAwardAchievementList()
        {
            throw new NotImplementedException();
        }

        public UETaskDef.BountyFinishState GetBountyFinishState(uint a0)
        {
            throw new NotImplementedException();
        }

        public int GetTaskCountWithSameType(UETaskDef.TaskType a0)
        {
            throw new NotImplementedException();
        }

        public void InitAwardTaskData(List<uint> a0)
        {
            throw new NotImplementedException();
        }

        public bool IsTaskMonster(uint a0)
        {
            throw new NotImplementedException();
        }

        public void RemoveActiveTask(UETaskDef.ActiveTask a0)
        {
            throw new NotImplementedException();
        }

        public void RemoveAwardTask(uint a0)
        {
            throw new NotImplementedException();
        }
    }

    public class BountyFinishState
    {
    }

    public enum EFinishMethod
    {
        enumTMMine,
        enumTMMonster,
    }

    public enum EFinishState
    {
        FS_FINISH_SUCCESS,
    }

    public enum ETaskCondition
    {
        enumTCAchievementPoint,
        enumTCBattleScore,
        enumTCBindState,
        enumTCBuff,
        enumTCCard,
        enumTCCash,
        enumTCCls,
        enumTCCreateDays,
        enumTCFaction,
        enumTCFight,
        enumTCFinishTaskCount,
        enumTCGender,
        enumTCIntimacy,
        enumTCItem,
        enumTCKeyValue,
        enumTCLeagueMember,
        enumTCLevel,
        enumTCLua,
        enumTCMarry,
        enumTCMoney,
        enumTCOnlyCash,
        enumTCOpenRegion,
        enumTCOpenTime,
        enumTCOpenZone,
        enumTCPKValue,
        enumTCRepu,
        enumTCSkill,
        enumTCTask,
        enumTCTilte,
        enumTCVIPLevel,
        enumTCVital,
    }

    public class FinishedTaskList
    {
        public UETaskDef.EFinishState GetState(uint a0)
        {
            throw new NotImplementedException();
        }

        public void InitData(int a0, byte[] a1)
        {
            throw new NotImplementedException();
        }

        public void RemoveAll()
        {
            throw new NotImplementedException();
        }

        public void RemoveTask(uint a0)
        {
            throw new NotImplementedException();
        }

        public void SetTaskFinish(uint a0, bool a1)
        {
            throw new NotImplementedException();
        }
    }

    public enum ReginShowMode
    {
    }

    /// <summary>
    /// Why the server sends a task notification (the reason of the task command).
    /// </summary>
    public static class ServerNotification
    {
        public const int TASK_SVR_NOTIFY_CLEAR_FIN_REC = 0;
        public const int TASK_SVR_NOTIFY_COMPLETE = 1;
        public const int TASK_SVR_NOTIFY_COMPLETE_AWARD = 2;
        public const int TASK_SVR_NOTIFY_ERROR_CODE = 3;
        public const int TASK_SVR_NOTIFY_FINISH_TIME = 4;
        public const int TASK_SVR_NOTIFY_FINISHED = 5;
        public const int TASK_SVR_NOTIFY_GIVE_UP = 6;
        public const int TASK_SVR_NOTIFY_NEW = 7;
        public const int TASK_SVR_NOTIFY_PROTECT_OBJ = 8;
        public const int TASK_SVR_NOTIFY_REMOVE_FINISH_RECORD = 9;
        public const int TASK_SVR_NOTIFY_SLOT_SET_NUM = 10;
        public const int TASK_SVR_NOTIFY_SUB_FINISHED = 11;
    }

    public enum TaskErrorCode
    {
        TASK_ERR_ACHIEVEMENT_POINT,
        TASK_ERR_BATTLE_SCORE,
        TASK_ERR_BIND_STATE,
        TASK_ERR_BUFF,
        TASK_ERR_CANT_REDO,
        TASK_ERR_CARD,
        TASK_ERR_CASH,
        TASK_ERR_FACTION,
        TASK_ERR_FIGHT,
        TASK_ERR_FINISH_COUNT,
        TASK_ERR_GENDER,
        TASK_ERR_GLOBAL_KEYVAL,
        TASK_ERR_INTIMACY,
        TASK_ERR_ITEM,
        TASK_ERR_LEAGUE_MEMBER,
        TASK_ERR_LEVEL,
        TASK_ERR_MARRY_STATUS,
        TASK_ERR_MONEY,
        TASK_ERR_NONE,
        TASK_ERR_PK_VALUE,
        TASK_ERR_PREV_TASK,
        TASK_ERR_PROF,
        TASK_ERR_REGION,
        TASK_ERR_REPU,
        TASK_ERR_SAME_TASK,
        TASK_ERR_SKILL,
        TASK_ERR_TITLE,
        TASK_ERR_VITAL,
        TASK_ERR_WRONG_TIME,
        TASK_ERR_ZONE,
    }

    public class TaskFinishCounterEntry
    {
        public int finishCount;
        public uint timeStampComplete;
        public uint timeStampDeliver;
        public int updateTime;
    }

    public class TaskFinishCounterMap
    {
        public void Remove(uint groupID)
        {
            throw new NotImplementedException();
        }

        public void RemoveAll()
        {
            throw new NotImplementedException();
        }

        public UETaskDef.TaskFinishCounterEntry Search(uint a0)
        {
            throw new NotImplementedException();
        }

        public UETaskDef.TaskFinishCounterEntry SearchOrCreate(uint a0)
        {
            throw new NotImplementedException();
        }
    }

    public class TaskItemAward
    {
        public long count;
        public uint itemId;
    }

    public enum TaskType
    {
        TASK_DAILY,
    }

    // Notify types of UEGSC2STaskNotify share one id space (ECliNotif, uegsc2s.UEGSC2STaskNotify).
    // The one number the code shows: DlgFeederTask claims a task's award with 1. The rest are picked.
    public enum SCTaskOperation
    {
        enumTOGetAward = 1,
        enumTOPurchaseTask = 2,
    }

    public enum ETaskOperation
    {
        enumTOItem,
    }

    public enum CreateTMType
    {
        enumCreateChr,
        enumMergeServer,
        enumOpenServer,
        enumReturn,
        enumRoleCreate,
    }

    public enum ECliNotif
    {
        enumCliNotifyReqTask,
    }

    public class UETask
    {
        public TaskTarget.NavPos navParam;
        public bool absTime;
        public uint timeLimit;
        public bool forceTrace;
        public bool needRecord;
        public float navRadius;

        public bool IsAdventure()
        {
            throw new NotImplementedException();
        }

        public bool IsDaily()
        {
            throw new NotImplementedException();
        }

        public bool IsTreature()
        {
            throw new NotImplementedException();
        }

        public bool IsBounty()
        {
            throw new NotImplementedException();
        }

        public bool DoNeedClientGetAward()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// One operation the task runs when it is finished (an award of exp, gold, items ...).
        /// </summary>
        public class TaskFinishOp
        {
            public ETaskOperation taskOpertaion;
            public ItemAwardParam itemParam;
        }

        /// <summary>
        /// The items a finish operation awards.
        /// </summary>
        public class ItemAwardParam
        {
            public AwardItemInfo[] awardItems;
        }

        public class PremSkillInfo
        {
            public uint skillId;
            public uint skillLv;
        }

        /// <summary>
        /// A point of a map.
        /// </summary>
        public class TaskPos
        {
            public Vector3 pos;
        }

        /// <summary>
        /// A round area of a map.
        /// </summary>
        public class TaskZone
        {
            public int mapID;
            public TaskPos pos;
            public float radius;
        }




        public static uint DoGetAchievementAward(List<TaskFinishOp> a0)
        {
            throw new NotImplementedException();
        }

        public static uint DoGetDiamondAward(List<TaskFinishOp> a0)
        {
            throw new NotImplementedException();
        }

        public static long DoGetEXPAward(List<TaskFinishOp> a0)
        {
            throw new NotImplementedException();
        }

        public static long DoGetGoldAward(List<TaskFinishOp> a0)
        {
            throw new NotImplementedException();
        }

        public static uint DoGetVitalityAward(List<TaskFinishOp> a0)
        {
            throw new NotImplementedException();
        }

        public long GetDiamondAwardPoint()
        {
            throw new NotImplementedException();
        }

        public long GetExpAwardPoint()
        {
            throw new NotImplementedException();
        }

        public uint GetFirstItemAwardID(int a0, ref uint a1)
        {
            throw new NotImplementedException();
        }

        public long GetGoldAwardPoint()
        {
            throw new NotImplementedException();
        }

        public System.Collections.Generic.List<UETaskDef.TaskItemAward> GetItemAwards(int a0, int a1, int a2)
        {
            throw new NotImplementedException();
        }

        public long GetVitalityAwardPoint()
        {
            throw new NotImplementedException();
        }

        public bool IsAchievement()
        {
            throw new NotImplementedException();
        }

        public bool IsActivity()
        {
            throw new NotImplementedException();
        }

        public bool IsBranch()
        {
            throw new NotImplementedException();
        }

        public bool IsKeyTask()
        {
            throw new NotImplementedException();
        }

        public bool IsRegionTask()
        {
            throw new NotImplementedException();
        }

        public bool canBeShown;
        public bool canRedo;
        public bool clientTrigManually;
        public uint maxFinishCount;
        public bool recFinishCount;
        public uint targetTotalScore;
        public List<TaskCond> taskDeliverConds;
        public List<TaskFinishOp> taskFinishOps;
        public uint taskId;
        public string taskName;
        public List<TaskTarget> taskTargets;
        public UETaskDef.TaskType taskType;
        public uint timeInterval;

        public class AwardItemInfo
        {
            public bool bind;
            public int itemNum;
            public uint itemTemplID;
        }

        public class FinishTaskCountInfo
        {
            public int count;
            public uint taskId;
        }

        public class PremBuffInfo
        {
            public uint buffId;
            public int minBuffStack;
            public bool premExistMeet;
        }

        public class PremItemInfo
        {
            public int itemNum;
            public uint itemTemplID;
        }

        public class TaskCond
        {
            public class AchievementParam
            {
                public int achievementPoint;
            }

            public class BindParam
            {
                public int bindState;
            }

            public class BuffParam
            {
                public int premBuffNum;
                public bool premBuffCond;
                public List<PremBuffInfo> premBuffs;
            }

            public class CashNumParam
            {
                public int currentCash;
                public int originalCash;
            }

            public class CashParam
            {
                public long cash;
            }

            public class ClsParam
            {
                public int premProfNum;
                public List<int> premProf;
            }

            public class CreateTimeParam
            {
                public UETaskDef.CreateTMType CreateType;
                public int CreateDay;
                public int EndDay;
            }

            public class FactionParam
            {
                public int faction;
            }

            public class FightParam
            {
                public int premFightMin;
                public int premFightMax;
            }

            public class FinishTaskParam
            {
                public int premFinishTaskNum;
                public bool premFinishTaskCond;
                public List<FinishTaskCountInfo> premFinishTasks;
            }

            public class GenderParam
            {
                public int gender;
            }

            public class IntimacyParam
            {
                public int intimacyMin;
                public int intimacyMax;
            }

            public class ItemParam
            {
                public int premItemNum;
                public bool premItemCond;
                public List<PremItemInfo> premItems;
            }

            public class LeagueMemberParam
            {
                public bool isLeagueMember;
                public int leagueCaste;
                public bool checkLeagueOwnMap;
            }

            public class LvParam
            {
                public int premLvMax;
                public int premLvMin;
            }

            public class MarryParam
            {
                public int marryStatus;
            }

            public class MoneyParam
            {
                public long money;
            }

            public class OpenTimeParam
            {
                public bool GetNextOpenTime(out DateTime nextOpenTime)
                {
                    throw new NotImplementedException();
                }

                public bool IsInOpenTime(ref int leftTime)
                {
                    throw new NotImplementedException();
                }
            }

            public class SkillParam
            {
                public int premSkillNum;
                public List<PremSkillInfo> premSkills;
                public bool premSkillCond;
            }

            public class TaskParam
            {
                public int premTaskNum;
                public bool premTaskCond;
                public List<TaskProcessInfo> premTasks;
            }

            public class VipParam
            {
                public int vipLevel;
            }

            public class VitalParam
            {
                public int premVital;
            }

            public class WorldParam
            {
                public int regionNum;
                public List<int> regionIDS;
            }

            public class ZoneParam
            {
                public TaskZone zone;
            }

            public AchievementParam achievementParam;
            public int battleScoreParam;
            public BindParam bindParam;
            public BuffParam buffParam;
            public int cardParam;
            public CashNumParam cashNumParam;
            public CashParam cashParam;
            public ClsParam clsParam;
            public CreateTimeParam createTimeParam;
            public UETaskDef.ETaskCondition deliverCondType;
            public FactionParam factionParam;
            public FightParam fightParam;
            public FinishTaskParam finishTaskParam;
            public GenderParam genderParam;
            public IntimacyParam intimacyParam;
            public ItemParam itemParam;
            public LeagueMemberParam leagueMemberParam;
            public LvParam lvParam;
            public MarryParam marryParam;
            public MoneyParam moneyParam;
            public OpenTimeParam openTimeParam;
            public int pkValueParam;
            public int repuParam;
            public int sceneParam;
            public SkillParam skillParam;
            public TaskParam taskParam;
            public int titleParam;
            public VipParam vipParam;
            public VitalParam vitalParam;
            public WorldParam worldParam;
            public ZoneParam zoneParam;
        }

        public class TaskProcessInfo
        {
            public int state;
            public uint taskId;
        }

        public class TaskTarget
        {
            public uint descriptID;
            public class NavPos
            {
                public bool isSkipPathFind;
                public bool isValidMap;
                public int mapID;
                public TaskPos pos;
            }

            public class TargetMineParam
            {
                public uint targetMineTID;
            }

            public class TargetMonParam
            {
                public List<uint> targetMonTIDs;
            }

            public UETaskDef.EFinishMethod finishMethod;
            public uint navConfigTID;
            public NavPos navPos;
            public float navRadius;
            public TargetMineParam targetMineParam;
            public TargetMonParam targetMonParam;
        }
    }
}
