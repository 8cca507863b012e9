/*
 * Client-side model of tasks: templates (UETask) with their targets, delivery conditions and
 * finish awards; the tasks the host holds (ActiveTask, kept one per task id in ActiveTaskList);
 * the finished-task record decoded from a bitset; and finish counters by group. An ActiveTask
 * looks up its template once, by id, in its constructor, and from then on reads targets, scores
 * and awards from it. Its state flags, slot counters and sub-target lists are public fields; apart
 * from SetSubTargetFinishedState, this class never fills them itself. The help handlers steer the
 * host's automatic move: a new task may start its help, a finished sub-target passes the help on
 * to the next unfinished target, and a finished or failed task drops any pending move toward it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UETaskDef
{
    /// <summary>
    /// A task the host holds: its template, the state flags the server sets, the sub-targets it
    /// goes through and the counters (slots) of its targets.
    /// </summary>
    public class ActiveTask
    {
        /// <summary>
        /// The template is looked up only here; with no task manager or no template, taskTemp stays
        /// null. The template-based queries then return false, null or nothing, while
        /// GetCurrentScore still sums the counters but applies no cap.
        /// </summary>
        public ActiveTask(uint id)
        {
            taskTID = id;
            taskTemp = UEGlobal.GetTaskMan() != null ? UEGlobal.GetTaskMan().GetTaskTempByID(id) : null;
        }

        /// <summary>
        /// True when any bit of stateFlag is set in taskState: a flag of 3 matches a task that is
        /// finished, successful or both, and taskState 2 tested against TS_FINISHED (1) gives
        /// false.
        /// </summary>
        public bool DoesTaskHasState(uint stateFlag)
        {
            return ((uint)taskState & stateFlag) != 0;
        }

        /// <summary>
        /// The score toward targetTotalScore: all of it once finished, else the sum of the target
        /// counters (slots), capped at the total.
        /// </summary>
        public uint GetCurrentScore()
        {
            uint total = taskTemp != null ? taskTemp.targetTotalScore : 0;
            // Either flag gives the full total, even when the counters sum to less, so a finished
            // task always shows as complete.
            if (DoesTaskHasState(StateFlag.TS_FINISHED) || DoesTaskHasState(StateFlag.TS_SUCCESS))
            {
                return total;
            }
            // The sum is kept in a long so that many int counters added together cannot overflow
            // before the cap is applied.
            long score = 0;
            if (slotNumMap != null)
            {
                foreach (KeyValuePair<int, int> pair in slotNumMap)
                {
                    score += pair.Value;
                }
            }
            // The cap applies only when the template gives a positive total; with no template or a
            // total of 0 the raw sum is returned. Example: total 10, counters {0:4, 1:9} sum to 13
            // and are capped to 10.
            if (total > 0 && score > total)
            {
                score = total;
            }
            // Counters are signed, so a negative sum is clamped to 0 before the cast to uint.
            return (uint)Math.Max(0L, score);
        }

        /// <summary>
        /// "count/needed" of target targetIdx (its slot counter against its number); false when the
        /// target counts nothing.
        /// </summary>
        public bool GetTargetProgressDes(ref string progressDes, int targetIdx)
        {
            // A missing template or an index outside the targets gives false and leaves
            // progressDes as the caller passed it.
            if (taskTemp == null || targetIdx < 0 || targetIdx >= taskTemp.taskTargets.Count)
            {
                return false;
            }
            UETask.TaskTarget target = taskTemp.taskTargets[targetIdx];
            if (target.targetNum <= 0)
            {
                return false;
            }
            int cur = 0;
            // A finished sub-target shows as complete whatever its counter says.
            if (IsSubTargetFinished((uint)targetIdx))
            {
                cur = target.targetNum;
            }
            else if (slotNumMap != null)
            {
                // On a missing key, TryGetValue sets cur to 0, so a target with no counter yet
                // shows as "0/needed".
                slotNumMap.TryGetValue(targetIdx, out cur);
            }
            // The shown count never exceeds the needed number: a counter of 7 against targetNum 5
            // gives "5/5".
            progressDes = string.Format("{0}/{1}", Math.Min(cur, target.targetNum), target.targetNum);
            return true;
        }

        /// <summary>
        /// A new task with forced tracing that has a help operation starts it when the robot
        /// does not already run one.
        /// </summary>
        public void HandleNewTaskOpertation()
        {
            // All three must hold: the template exists, its autoHelp flag is set, and the task has
            // a help operation.
            if (taskTemp != null && taskTemp.autoHelp && UETaskUtil.IsTaskHaveHelpOperation(taskTID))
            {
                UETaskUtil.HandleTaskHelpOperation(taskTID, false);
            }
        }

        /// <summary>
        /// After a sub-target the help goes on to the next target that is not finished.
        /// </summary>
        public void HandleSubTargetCompleteOperation(int subTargetIdx)
        {
            if (taskTemp == null || !taskTemp.autoHelp)
            {
                return;
            }
            // The loop skips subTargetIdx explicitly, so the just-finished target is passed over
            // even if SetSubTargetFinishedState has not yet recorded it. Only the first unfinished
            // target in template order that has a help operation gets the help.
            for (int i = 0; i < taskTemp.taskTargets.Count; i++)
            {
                if (i != subTargetIdx && !IsSubTargetFinished((uint)i) && UETaskUtil.IsTaskTargetHelpOperation(taskTemp.taskTargets[i]))
                {
                    UETaskUtil.HandleTaskTargetHelpOperation(taskTemp.taskTargets[i]);
                    return;
                }
            }
        }

        /// <summary>
        /// A finished or failed task stops the automatic move toward it.
        /// </summary>
        public void HandleTaskCompleteOperation()
        {
            StopHelpMove();
        }

        public void HandleTaskFailedOperation()
        {
            StopHelpMove();
        }

        void StopHelpMove()
        {
            UEHostPlayer host = UEGlobal.GetHostPlayer();
            // Only a pending task instruction for this very task id is cleared; a move
            // after-instruction of another task, or of another kind, is left in place.
            if (host != null && host.FSM != null && host.FSM.AfterMoveInstr != null
                && host.FSM.AfterMoveInstr.instrType == UEHostInstr.INSTR_TYPE.INSTR_TASK
                && host.FSM.AfterMoveInstr.taskTID == taskTID)
            {
                host.FSM.AfterMoveInstr = null;
            }
        }

        /// <summary>
        /// True when the first target not yet finished is gathered from a mine.
        /// </summary>
        public bool IsNeedGatherMine()
        {
            // Goes through GetCurTarget, so the answer follows the subTargetIDList order first and
            // template order second.
            UETask.TaskTarget target = GetCurTarget();
            return target != null && target.finishMethod == EFinishMethod.enumTMMine;
        }

        public UETask.TaskTarget GetCurTarget()
        {
            if (taskTemp == null)
            {
                return null;
            }
            // The ids in subTargetIDList come first, in their list order; an id is skipped when it
            // is finished or outside the template's targets (a uint too large for int turns
            // negative after the cast and fails the range check). Example: list [2, 0] with 2
            // finished gives target 0.
            if (subTargetIDList != null)
            {
                for (int i = 0; i < subTargetIDList.Count; i++)
                {
                    int idx = (int)subTargetIDList[i];
                    if (!IsSubTargetFinished((uint)idx) && idx >= 0 && idx < taskTemp.taskTargets.Count)
                    {
                        return taskTemp.taskTargets[idx];
                    }
                }
            }
            // Falls back to template order: the first target not finished, even one that is absent
            // from subTargetIDList.
            for (int i = 0; i < taskTemp.taskTargets.Count; i++)
            {
                if (!IsSubTargetFinished((uint)i))
                {
                    return taskTemp.taskTargets[i];
                }
            }
            // Reached when every target is finished or the template has none.
            return null;
        }

        public bool IsRenameTask()
        {
            return taskTemp != null && taskTemp.renameTask;
        }

        public bool IsSubTargetFinished(uint subTargetIdx)
        {
            return finishedSubTargetList != null && finishedSubTargetList.Contains(subTargetIdx);
        }

        /// <summary>
        /// The help of this task takes the host into an instance (the robot must not follow it).
        /// </summary>
        public bool IsTaskHelpTransInstance()
        {
            return taskTemp != null && taskTemp.helpType == UETask.HelpType.TRANS_INSTANCE;
        }

        public long NPCID;
        public void SetSubTargetFinishedState(int subTargetIdx)
        {
            // Negative indices are ignored, since they cannot be stored as a uint index.
            if (subTargetIdx < 0)
            {
                return;
            }
            // The field starts non-null, but it is public and can be reassigned to null, so the
            // list is recreated on demand.
            if (finishedSubTargetList == null)
            {
                finishedSubTargetList = new List<uint>();
            }
            // Each index is stored once, so finishing the same sub-target twice changes nothing.
            if (!finishedSubTargetList.Contains((uint)subTargetIdx))
            {
                finishedSubTargetList.Add((uint)subTargetIdx);
            }
        }

        public int endTime;
        /// <summary>
        /// Indices into taskTemp.taskTargets of finished sub-targets, read by IsSubTargetFinished.
        /// </summary>
        public List<uint> finishedSubTargetList = new List<uint>();
        public int quality;
        /// <summary>
        /// Counter of each target, keyed by target index; summed by GetCurrentScore and shown by
        /// GetTargetProgressDes.
        /// </summary>
        public Dictionary<int, int> slotNumMap = new Dictionary<int, int>();
        /// <summary>
        /// Target indices in the order GetCurTarget prefers them over the template order.
        /// </summary>
        public List<uint> subTargetIDList = new List<uint>();
        public List<long> summonedUniteList = new List<long>();
        /// <summary>
        /// Bit set tested by DoesTaskHasState against the StateFlag values.
        /// </summary>
        public int taskState;
        public uint taskTID;
        public UETaskDef.UETask taskTemp;
        public uint timeLimit;
        public uint timeStampLastIO;
        public uint timeStampReceiveTask;
        public uint timeUsedOnLastIO;

        /// <summary>
        /// Single-bit flags that can be combined: GetCurrentScore accepts either one as done, while
        /// IsTaskMonster skips a task only on TS_FINISHED.
        /// </summary>
        public class StateFlag
        {
            public const uint TS_FINISHED = 1;
            public const uint TS_SUCCESS = 2;
        }
    }

    /// <summary>
    /// The tasks the host holds, the achievements whose award waits to be taken and the last
    /// finish of each bounty.
    /// </summary>
    public class ActiveTaskList
    {
        /// <summary>
        /// Held tasks in first-add order; AddActiveTask keeps one entry per taskTID and rejects
        /// null, so every entry is non-null.
        /// </summary>
        private readonly List<ActiveTask> mTasks = new List<ActiveTask>();
        /// <summary>
        /// Achievement task ids whose award can be taken; kept without duplicates by AddAwardTask.
        /// </summary>
        private readonly List<uint> mAwardTasks = new List<uint>();
        /// <summary>
        /// Last bounty finish by task id; a later finish of the same task replaces the earlier one.
        /// </summary>
        private readonly Dictionary<uint, BountyFinishState> mBountyFinish = new Dictionary<uint, BountyFinishState>();

        public void AddActiveTask(UETaskDef.ActiveTask task)
        {
            if (task == null)
            {
                return;
            }
            // one entry a task id: a task given again replaces the old one
            for (int i = 0; i < mTasks.Count; i++)
            {
                if (mTasks[i].taskTID == task.taskTID)
                {
                    // The replacement keeps the old entry's position in the list, so the order
                    // used by the GetActive* lookups does not change.
                    mTasks[i] = task;
                    return;
                }
            }
            // A new id goes to the end; the list order decides which task GetActiveMainTask and
            // GetActiveRegionTask return when several match.
            mTasks.Add(task);
        }

        public void AddAwardTask(uint taskId)
        {
            if (!mAwardTasks.Contains(taskId))
            {
                mAwardTasks.Add(taskId);
            }
        }

        /// <summary>
        /// A new state object is stored each time, so any state got earlier from
        /// GetBountyFinishState for the same task is no longer the one held.
        /// </summary>
        public void AddBountyFinishData(uint taskId, int quality, uint subTargetIndex)
        {
            BountyFinishState state = new BountyFinishState();
            state.taskID = taskId;
            state.quality = quality;
            state.subTargetIndex = subTargetIndex;
            mBountyFinish[taskId] = state;
        }

        public bool CanGetAchievementAward(uint taskId)
        {
            return mAwardTasks.Contains(taskId);
        }

        public void CleanBountyFinishState(uint taskId)
        {
            mBountyFinish.Remove(taskId);
        }

        public void Clear()
        {
            mTasks.Clear();
            mAwardTasks.Clear();
            mBountyFinish.Clear();
        }

        /// <summary>
        /// Builds a new list on each call; its entries are the same ActiveTask instances the list
        /// holds, so changing them changes the held tasks.
        /// </summary>
        public List<UETaskDef.ActiveTask> GetActiveBranchTask()
        {
            List<ActiveTask> list = new List<ActiveTask>();
            for (int i = 0; i < mTasks.Count; i++)
            {
                if (mTasks[i].taskTemp != null && mTasks[i].taskTemp.IsBranch())
                {
                    list.Add(mTasks[i]);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the first key task in list order; tasks with no template are skipped.
        /// </summary>
        public UETaskDef.ActiveTask GetActiveMainTask()
        {
            for (int i = 0; i < mTasks.Count; i++)
            {
                if (mTasks[i].taskTemp != null && mTasks[i].taskTemp.IsKeyTask())
                {
                    return mTasks[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first region task in list order.
        /// </summary>
        public UETaskDef.ActiveTask GetActiveRegionTask(UETaskDef.ReginShowMode showMode = default)
        {
            for (int i = 0; i < mTasks.Count; i++)
            {
                if (mTasks[i].taskTemp != null && mTasks[i].taskTemp.IsRegionTask())
                {
                    return mTasks[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the held instance itself, not a copy; null when no task has that id.
        /// </summary>
        public UETaskDef.ActiveTask GetActiveTaskByID(uint taskId)
        {
            for (int i = 0; i < mTasks.Count; i++)
            {
                if (mTasks[i].taskTID == taskId)
                {
                    return mTasks[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the internal list itself, so adding or removing through it changes the award set
        /// directly.
        /// </summary>
        public List<uint> GetAwardAchievementList()
        {
            return mAwardTasks;
        }

        public UETaskDef.BountyFinishState GetBountyFinishState(uint taskId)
        {
            BountyFinishState state;
            return mBountyFinish.TryGetValue(taskId, out state) ? state : null;
        }

        /// <summary>
        /// Tasks whose template is missing are not counted for any type.
        /// </summary>
        public int GetTaskCountWithSameType(UETaskDef.TaskType taskType)
        {
            int count = 0;
            for (int i = 0; i < mTasks.Count; i++)
            {
                if (mTasks[i].taskTemp != null && mTasks[i].taskTemp.taskType == taskType)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Replaces the whole set; going through AddAwardTask collapses duplicate ids in the input,
        /// and a null list leaves the set empty.
        /// </summary>
        public void InitAwardTaskData(List<uint> awardTaskIds)
        {
            mAwardTasks.Clear();
            if (awardTaskIds != null)
            {
                for (int i = 0; i < awardTaskIds.Count; i++)
                {
                    AddAwardTask(awardTaskIds[i]);
                }
            }
        }

        /// <summary>
        /// True when a held task still has to kill the monster (a monster target not finished).
        /// </summary>
        public bool IsTaskMonster(uint monsterTID)
        {
            for (int i = 0; i < mTasks.Count; i++)
            {
                ActiveTask task = mTasks[i];
                // A task flagged TS_SUCCESS but not TS_FINISHED is still searched.
                if (task.taskTemp == null || task.DoesTaskHasState(ActiveTask.StateFlag.TS_FINISHED))
                {
                    continue;
                }
                for (int j = 0; j < task.taskTemp.taskTargets.Count; j++)
                {
                    UETask.TaskTarget target = task.taskTemp.taskTargets[j];
                    // The target must be a monster target that is not finished, and its monster
                    // list must contain the id; a target without a monster param never matches.
                    if (target.finishMethod == EFinishMethod.enumTMMonster && !task.IsSubTargetFinished((uint)j)
                        && target.targetMonParam != null && target.targetMonParam.targetMonTIDs != null
                        && target.targetMonParam.targetMonTIDs.Contains(monsterTID))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// List.Remove compares references here: it takes out only the instance held, and an older
        /// instance that AddActiveTask replaced removes nothing.
        /// </summary>
        public void RemoveActiveTask(UETaskDef.ActiveTask task)
        {
            mTasks.Remove(task);
        }

        public void RemoveAwardTask(uint taskId)
        {
            mAwardTasks.Remove(taskId);
        }
    }

    /// <summary>
    /// The last finish of a bounty: its quality and the sub-target it ended on.
    /// </summary>
    public class BountyFinishState
    {
        public uint taskID;
        public int quality;
        public uint subTargetIndex;
    }

    public enum EFinishMethod
    {
        enumTMNone = 0,
        enumTMMonster = 1,
        enumTMMine = 2,
    }

    /// <summary>
    /// Built by FinishedTaskList.GetState: no record gives FS_NOT_FINISHED, and a record gives
    /// success or failure by its stored flag.
    /// </summary>
    public enum EFinishState
    {
        FS_NOT_FINISHED = 0,
        FS_FINISH_FAILED = 1,
        FS_FINISH_SUCCESS = 2,
    }

    /// <summary>
    /// Values are implicit, counted from 0 in declaration order, so a condition whose type was
    /// never set reads as enumTCAchievementPoint.
    /// </summary>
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



    /// <summary>
    /// Which finished tasks the host has: the server's bitset holds two bits a task id (bit 2*id
    /// finished, bit 2*id+1 succeeded) for the first taskCount ids.
    /// </summary>
    public class FinishedTaskList
    {
        /// <summary>
        /// A task id is present only when finished; the stored bool says whether it succeeded.
        /// </summary>
        private readonly Dictionary<uint, bool> mFinished = new Dictionary<uint, bool>();

        public UETaskDef.EFinishState GetState(uint taskId)
        {
            bool success;
            if (!mFinished.TryGetValue(taskId, out success))
            {
                return EFinishState.FS_NOT_FINISHED;
            }
            return success ? EFinishState.FS_FINISH_SUCCESS : EFinishState.FS_FINISH_FAILED;
        }

        /// <summary>
        /// Rebuilds the record from scratch; a null bitset or a taskCount of 0 or less leaves it
        /// empty.
        /// </summary>
        public void InitData(int taskCount, byte[] bitset)
        {
            mFinished.Clear();
            if (bitset == null)
            {
                return;
            }
            for (int id = 0; id < taskCount; id++)
            {
                // Two bits per id: bit 2*id is in byte bit>>3 at position bit&7. Example: id 5
                // gives bit 10, which is byte 1, bit 2, and its success bit 11 is byte 1, bit 3.
                int bit = id * 2;
                // Both bits of an id share one byte, since bit is even, so checking the byte of
                // bit+1 covers both. Example: a 2-byte bitset holds ids 0 to 7; id 8 needs byte 2
                // and ends the loop.
                if (((bit + 1) >> 3) >= bitset.Length)
                {
                    break;
                }
                bool finished = (bitset[bit >> 3] & (1 << (bit & 7))) != 0;
                if (finished)
                {
                    // Only finished ids are stored, so an id whose finished bit is clear reads as
                    // FS_NOT_FINISHED even if its success bit is set.
                    mFinished[(uint)id] = (bitset[(bit + 1) >> 3] & (1 << ((bit + 1) & 7))) != 0;
                }
            }
        }

        public void RemoveAll()
        {
            mFinished.Clear();
        }

        public void RemoveTask(uint taskId)
        {
            mFinished.Remove(taskId);
        }

        /// <summary>
        /// Overwrites any earlier record, so a later result for the same task replaces a success
        /// with a failure or the other way round.
        /// </summary>
        public void SetTaskFinish(uint taskId, bool success)
        {
            mFinished[taskId] = success;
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

    /// <summary>
    /// Values are implicit, in declaration order from 0, so TASK_ERR_NONE is 18 and a code of 0 is
    /// TASK_ERR_ACHIEVEMENT_POINT.
    /// </summary>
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

    /// <summary>
    /// The finish counters by task group.
    /// </summary>
    public class TaskFinishCounterMap
    {
        /// <summary>
        /// Each group has at most one entry; SearchOrCreate makes it on first use.
        /// </summary>
        private readonly Dictionary<uint, TaskFinishCounterEntry> mEntries = new Dictionary<uint, TaskFinishCounterEntry>();

        public void Remove(uint groupID)
        {
            mEntries.Remove(groupID);
        }

        public void RemoveAll()
        {
            mEntries.Clear();
        }

        /// <summary>
        /// Gives null for an unknown group and creates nothing.
        /// </summary>
        public UETaskDef.TaskFinishCounterEntry Search(uint groupID)
        {
            TaskFinishCounterEntry entry;
            return mEntries.TryGetValue(groupID, out entry) ? entry : null;
        }

        /// <summary>
        /// A missing group gets a new all-zero entry that is stored at once, so later calls return
        /// the same instance and callers update it in place.
        /// </summary>
        public UETaskDef.TaskFinishCounterEntry SearchOrCreate(uint groupID)
        {
            TaskFinishCounterEntry entry = Search(groupID);
            if (entry == null)
            {
                entry = new TaskFinishCounterEntry();
                mEntries[groupID] = entry;
            }
            return entry;
        }
    }

    /// <summary>
    /// count is a long because GetItemAwards adds the int itemNum of every matching entry for the
    /// same item into it.
    /// </summary>
    public class TaskItemAward
    {
        public long count;
        public uint itemId;
    }

    /// <summary>
    /// Stored in UETask.taskType; each Is* helper of UETask compares it with one value.
    /// </summary>
    public enum TaskType
    {
        TASK_KEY = 0,
        TASK_BRANCH = 1,
        TASK_REGION = 2,
        TASK_DAILY = 3,
        TASK_BOUNTY = 4,
        TASK_ADVENTURE = 5,
        TASK_ACHIEVEMENT = 6,
        TASK_ACTIVITY = 7,
        TASK_TREASURE = 8,
    }

    // Notify types of UEGSC2STaskNotify share one id space (ECliNotif, uegsc2s.UEGSC2STaskNotify),
    // one value a meaning. DlgFeederTask and DlgAdventureLevel claim a task's award with 1; the
    // others show no number.
    public enum SCTaskOperation
    {
        enumTOGetAward = 1,
        enumTOPurchaseTask = 2,
    }

    /// <summary>
    /// What a finish operation awards.
    /// </summary>
    public enum ETaskOperation
    {
        /// <summary>
        /// The default value of 0 makes an op with no type set an item award, which is read through
        /// itemParam; no award getter sums enumTOItem.
        /// </summary>
        enumTOItem = 0,
        enumTOExp = 1,
        enumTOGold = 2,
        enumTODiamond = 3,
        enumTOAchievement = 4,
        enumTOVitality = 5,
    }

    public enum CreateTMType
    {
        enumCreateChr,
        enumMergeServer,
        enumOpenServer,
        enumReturn,
        enumRoleCreate,
    }

    // Asking for a task.
    public enum ECliNotif
    {
        enumCliNotifyReqTask = 3,
    }

    /// <summary>
    /// A task template of the task data (UETaskMan loads them).
    /// </summary>
    public class UETask
    {
        /// <summary>
        /// What the help (the "go" button of a task) does: walk to the task's place, open a
        /// dialog, or enter an instance.
        /// </summary>
        public enum HelpType
        {
            NONE = 0,
            NAV = 1,
            OPEN_UI = 2,
            TRANS_INSTANCE = 3,
        }

        public TaskTarget.NavPos navParam = new TaskTarget.NavPos();
        public bool absTime;
        public uint timeLimit;
        public bool forceTrace;
        public bool needRecord;
        public float navRadius;
        public string taskDesc = string.Empty;
        // group of the finish counter; -1 none
        public int groupID = -1;
        public bool renameTask;
        public bool needClientGetAward;
        // a new task starts its help by itself
        public bool autoHelp;
        /// <summary>
        /// Only TRANS_INSTANCE is tested here, by ActiveTask.IsTaskHelpTransInstance.
        /// </summary>
        public HelpType helpType;
        // the dialog (UIManager name) or instance id of the help
        public string helpParam = string.Empty;

        public bool IsAdventure()
        {
            return taskType == TaskType.TASK_ADVENTURE;
        }

        public bool IsDaily()
        {
            return taskType == TaskType.TASK_DAILY;
        }

        public bool IsTreature()
        {
            return taskType == TaskType.TASK_TREASURE;
        }

        public bool IsBounty()
        {
            return taskType == TaskType.TASK_BOUNTY;
        }

        /// <summary>
        /// The award is taken by the player (a request), not given when the task finishes.
        /// </summary>
        public bool DoNeedClientGetAward()
        {
            return needClientGetAward;
        }

        /// <summary>
        /// One operation the task runs when it is finished (an award of exp, gold, items ...).
        /// </summary>
        public class TaskFinishOp
        {
            /// <summary>
            /// For an item op the items come from itemParam; the other types give their amount in
            /// value.
            /// </summary>
            public ETaskOperation taskOpertaion;
            public ItemAwardParam itemParam;
            // the amount of an exp, gold, diamond, achievement or vitality award
            public long value;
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

        /// <summary>
        /// Adds the value of every op of one type; a null list or null ops count as nothing.
        /// Example: gold 100, exp 50, gold 20 give 120 for gold and 50 for exp.
        /// </summary>
        static long SumAward(List<TaskFinishOp> ops, ETaskOperation type)
        {
            long sum = 0;
            if (ops != null)
            {
                for (int i = 0; i < ops.Count; i++)
                {
                    if (ops[i] != null && ops[i].taskOpertaion == type)
                    {
                        sum += ops[i].value;
                    }
                }
            }
            return sum;
        }

        /// <summary>
        /// The long sum is cast to uint for the achievement, diamond and vitality getters; exp and
        /// gold stay long.
        /// </summary>
        public static uint DoGetAchievementAward(List<TaskFinishOp> finishOps)
        {
            return (uint)SumAward(finishOps, ETaskOperation.enumTOAchievement);
        }

        public static uint DoGetDiamondAward(List<TaskFinishOp> finishOps)
        {
            return (uint)SumAward(finishOps, ETaskOperation.enumTODiamond);
        }

        public static long DoGetEXPAward(List<TaskFinishOp> finishOps)
        {
            return SumAward(finishOps, ETaskOperation.enumTOExp);
        }

        public static long DoGetGoldAward(List<TaskFinishOp> finishOps)
        {
            return SumAward(finishOps, ETaskOperation.enumTOGold);
        }

        public static uint DoGetVitalityAward(List<TaskFinishOp> finishOps)
        {
            return (uint)SumAward(finishOps, ETaskOperation.enumTOVitality);
        }

        /// <summary>
        /// Widens the uint diamond sum back to long for callers.
        /// </summary>
        public long GetDiamondAwardPoint()
        {
            return DoGetDiamondAward(taskFinishOps);
        }

        public long GetExpAwardPoint()
        {
            return DoGetEXPAward(taskFinishOps);
        }

        /// <summary>
        /// The first item the profession prof gets, its number in itemNum; 0 when none.
        /// </summary>
        public uint GetFirstItemAwardID(int prof, ref uint itemNum)
        {
            // Gender -1 and level 0 turn those filters off, so only the profession filter applies.
            List<TaskItemAward> items = GetItemAwards(prof, -1, 0);
            if (items.Count == 0)
            {
                return 0;
            }
            // itemNum is written only when an item is found, and the long count is cast to uint.
            // The first item is the first one met in finish-op order.
            itemNum = (uint)items[0].count;
            return items[0].itemId;
        }

        public long GetGoldAwardPoint()
        {
            return DoGetGoldAward(taskFinishOps);
        }

        /// <summary>
        /// The items of the item awards for profession prof and gender gender (-1: any) at level level
        /// (0: any); the same item twice is summed.
        /// </summary>
        public System.Collections.Generic.List<UETaskDef.TaskItemAward> GetItemAwards(int prof, int gender, int level)
        {
            List<TaskItemAward> list = new List<TaskItemAward>();
            if (taskFinishOps == null)
            {
                return list;
            }
            for (int i = 0; i < taskFinishOps.Count; i++)
            {
                TaskFinishOp op = taskFinishOps[i];
                // Only item ops with item data are read; other op types and empty params are
                // skipped.
                if (op == null || op.taskOpertaion != ETaskOperation.enumTOItem || op.itemParam == null || op.itemParam.awardItems == null)
                {
                    continue;
                }
                foreach (AwardItemInfo info in op.itemParam.awardItems)
                {
                    // An entry with prof -1 matches any profession, but an entry with a set prof
                    // is skipped when prof is -1. Gender matches when either side is -1. Level 0
                    // turns the minLevel check off.
                    if ((info.prof >= 0 && info.prof != prof) || (gender >= 0 && info.gender >= 0 && info.gender != gender)
                        || (level > 0 && info.minLevel > level))
                    {
                        continue;
                    }
                    // Entries of the same template are merged whatever their bind flag, so the
                    // result has one entry per item in first-seen order. Example: (A, 2, any
                    // prof), (A, 3, prof 1) and (B, 1, prof 2) give A: 5 for prof 1.
                    TaskItemAward award = list.Find(x => x.itemId == info.itemTemplID);
                    if (award == null)
                    {
                        award = new TaskItemAward();
                        award.itemId = info.itemTemplID;
                        list.Add(award);
                    }
                    award.count += info.itemNum;
                }
            }
            return list;
        }

        public long GetVitalityAwardPoint()
        {
            return DoGetVitalityAward(taskFinishOps);
        }

        public bool IsAchievement()
        {
            return taskType == TaskType.TASK_ACHIEVEMENT;
        }

        public bool IsActivity()
        {
            return taskType == TaskType.TASK_ACTIVITY;
        }

        public bool IsBranch()
        {
            return taskType == TaskType.TASK_BRANCH;
        }

        public bool IsKeyTask()
        {
            return taskType == TaskType.TASK_KEY;
        }

        public bool IsRegionTask()
        {
            return taskType == TaskType.TASK_REGION;
        }

        public bool canBeShown;
        public bool canRedo;
        public bool clientTrigManually;
        public uint maxFinishCount;
        public bool recFinishCount;
        /// <summary>
        /// The score GetCurrentScore caps at and returns once the task is finished; 0 turns the cap
        /// off.
        /// </summary>
        public uint targetTotalScore;
        public List<TaskCond> taskDeliverConds = new List<TaskCond>();
        public List<TaskFinishOp> taskFinishOps = new List<TaskFinishOp>();
        public uint taskId;
        public string taskName = string.Empty;
        /// <summary>
        /// Indexed by target position; ActiveTask's slot keys and finished and sub-target lists
        /// refer to these indices.
        /// </summary>
        public List<TaskTarget> taskTargets = new List<TaskTarget>();
        public UETaskDef.TaskType taskType;
        public uint timeInterval;

        public class AwardItemInfo
        {
            public bool bind;
            /// <summary>
            /// Added into TaskItemAward.count when several entries give the same item.
            /// </summary>
            public int itemNum;
            public uint itemTemplID;
            // profession and gender that get it (-1: any), the lowest level
            public int prof = -1;
            public int gender = -1;
            public int minLevel;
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

            /// <summary>
            /// The open periods of a task: days of the week (bit 0 Sunday; 0 every day) and a time
            /// of day, in the server's local time.
            /// </summary>
            public class OpenTimeParam
            {
                public class Period
                {
                    /// <summary>
                    /// Bit (int)DayOfWeek, Sunday 0 through Saturday 6; 34 (bits 1 and 5) means
                    /// Monday and Friday, and 0 matches every day.
                    /// </summary>
                    public int weekDays;
                    /// <summary>
                    /// Seconds from midnight; startSecond is inclusive and endSecond exclusive in
                    /// IsInOpenTime.
                    /// </summary>
                    public int startSecond;
                    public int endSecond;
                }

                public List<Period> periods = new List<Period>();

                static DateTime Now()
                {
                    // Uses the game's server-local time, falling back to the device's local time
                    // only when there is no game object.
                    SyraTix game = UEGlobal.GetGame();
                    return game != null ? game.GetServLocalTime() : DateTime.Now;
                }

                static bool OnDay(Period p, DateTime day)
                {
                    return p.weekDays == 0 || (p.weekDays & (1 << (int)day.DayOfWeek)) != 0;
                }

                /// <summary>
                /// The next start of a period after now (within a week); false when none.
                /// </summary>
                public bool GetNextOpenTime(out DateTime nextOpenTime)
                {
                    nextOpenTime = DateTime.MaxValue;
                    DateTime now = Now();
                    bool found = false;
                    // Checks today and the next seven days (eight in all), so a period earlier
                    // today on today's weekday is still found a week on. Example: on a Monday at
                    // 10:00, a Monday period starting at 9:00 gives next Monday at 9:00.
                    for (int d = 0; d <= 7; d++)
                    {
                        DateTime day = now.Date.AddDays(d);
                        foreach (Period p in periods)
                        {
                            DateTime start = day.AddSeconds(p.startSecond);
                            // A start must be strictly after now, so a period starting this very
                            // second is not counted as next; the earliest such start over all days
                            // and periods wins.
                            if (OnDay(p, day) && start > now && start < nextOpenTime)
                            {
                                nextOpenTime = start;
                                found = true;
                            }
                        }
                    }
                    // With no period, or no matching day, nextOpenTime stays DateTime.MaxValue and
                    // the result is false.
                    return found;
                }

                /// <summary>
                /// True inside a period; leftTime then is the seconds until it ends.
                /// </summary>
                public bool IsInOpenTime(ref int leftTime)
                {
                    DateTime now = Now();
                    // Whole seconds since midnight of the server-local day, with the fraction cut
                    // off.
                    int second = (int)now.TimeOfDay.TotalSeconds;
                    foreach (Period p in periods)
                    {
                        // The first matching period in list order wins. A period whose endSecond
                        // is not above startSecond never matches, since the test does not wrap
                        // past midnight.
                        if (OnDay(p, now) && second >= p.startSecond && second < p.endSecond)
                        {
                            // Example: a period from 72000 (20:00) to 79200 (22:00) checked at
                            // 21:30 (77400) gives leftTime 1800. When no period matches, leftTime
                            // is left as passed.
                            leftTime = p.endSecond - second;
                            return true;
                        }
                    }
                    return false;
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
                public TaskPos pos = new TaskPos();
            }

            public class TargetMineParam
            {
                public uint targetMineTID;
            }

            public class TargetMonParam
            {
                public List<uint> targetMonTIDs;
            }

            /// <summary>
            /// enumTMMonster targets are matched through targetMonParam by IsTaskMonster;
            /// enumTMMine targets make IsNeedGatherMine true.
            /// </summary>
            public UETaskDef.EFinishMethod finishMethod;
            public uint navConfigTID;
            public NavPos navPos = new NavPos();
            public float navRadius;
            public TargetMineParam targetMineParam;
            /// <summary>
            /// Only read for monster targets; a null param or a null id list never matches a
            /// monster.
            /// </summary>
            public TargetMonParam targetMonParam;
            // how many the target counts (kills, items ...); 0 when it counts nothing
            public int targetNum;
        }
    }
}
