/*
 * Loads the game's task templates and their text table from one binary asset and answers lookups
 * on them. LoadData fetches the asset, passes its bytes to Load and then releases the asset. Load
 * empties both tables, reads the header and the text table, then reads each task through ReadTask,
 * which uses ReadNavPos, ReadUInts and ReadCond for nested blocks. The data carries no tags or
 * field sizes, only counts, so every read must follow the writer's order exactly: one misread
 * shifts all later values. The lookup methods read only the two dictionaries that Load fills, so
 * until a load succeeds they return null, empty text or their not-found value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The task templates of the game data, by task id, with the task texts (target descriptions).
/// File (BinaryReader order): int version, int dataVersion; text table (int count, then uint id +
/// string); int task count, then the tasks as ReadTask reads them.
/// </summary>
public class UETaskMan
{
    public const string DATA_PATH = "Data&tasks";

    /// <summary>
    /// Task templates keyed by taskId; a later task with the same id in the data replaces the
    /// earlier one.
    /// </summary>
    Dictionary<uint, UETaskDef.UETask> mTasks = new Dictionary<uint, UETaskDef.UETask>();
    /// <summary>
    /// Text table keyed by text id, filled from the text block that precedes the tasks;
    /// GetTaskDesStringByID reads it.
    /// </summary>
    Dictionary<uint, string> mTexts = new Dictionary<uint, string>();

    /// <summary>
    /// Returns false both when the asset is missing and when Load fails.
    /// </summary>
    public bool LoadData(string path)
    {
        // The `as` cast gives null for an asset of another type, so a wrong asset type takes the
        // same "cannot find" path as a missing one.
        TextAsset asset = BelraVex.BelraVexRoot.ResMgr.GetAsset(path) as TextAsset;
        if (asset == null)
        {
            BelraVex.UELogMan.LogError("cannot find task data: " + path);
            return false;
        }
        bool ret;
        using (MemoryStream stream = new MemoryStream(asset.bytes))
        {
            ret = Load(stream);
        }
        // Runs after the stream is disposed and whatever Load returned; Load catches its own
        // exceptions, so a parse failure still reaches this release.
        BelraVex.BelraVexRoot.ResMgr.ReleaseAsset(path, true);
        return ret;
    }

    /// <summary>
    /// Expects the stream positioned at the start of the data. A failure on truncated or malformed
    /// data returns false with the task table empty, so callers never see a partly filled task
    /// list.
    /// </summary>
    public bool Load(Stream s)
    {
        // Clearing first means a reload never mixes old and new tasks.
        mTasks.Clear();
        mTexts.Clear();
        try
        {
            // leaveOpen is true, so the caller's stream stays open. ReadString reads a
            // 7-bit-encoded length prefix and then that many UTF-8 bytes.
            BinaryReader br = new BinaryReader(s, Encoding.UTF8, true);
            // The header fields are assigned before the rest is parsed, so they keep the new
            // file's values even when a later read fails.
            version = br.ReadInt32();
            dataVersion = br.ReadInt32();
            // A count of zero or less skips the loop.
            int textCount = br.ReadInt32();
            for (int i = 0; i < textCount; i++)
            {
                uint id = br.ReadUInt32();
                // Indexer assignment, so a duplicate text id keeps the last string read rather
                // than throwing.
                mTexts[id] = br.ReadString();
            }
            int count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                // Each ReadTask call must consume exactly one task's bytes, or every following
                // task is read from the wrong offset.
                UETaskDef.UETask task = ReadTask(br);
                mTasks[task.taskId] = task;
            }
        }
        catch (Exception e)
        {
            // Catches end-of-stream errors on truncated data and the exceptions raised by negative
            // counts in ReadUInts and in the award-item array.
            BelraVex.UELogMan.LogError("task data load error: " + e);
            mTasks.Clear();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Layout is two bools (skip path-finding, valid map), an int map id, then x, y, z floats.
    /// ReadTask reads this for the task's own position and for each target, and ReadCond does not
    /// use it.
    /// </summary>
    static UETaskDef.UETask.TaskTarget.NavPos ReadNavPos(BinaryReader br)
    {
        UETaskDef.UETask.TaskTarget.NavPos nav = new UETaskDef.UETask.TaskTarget.NavPos();
        nav.isSkipPathFind = br.ReadBoolean();
        nav.isValidMap = br.ReadBoolean();
        nav.mapID = br.ReadInt32();
        // Arguments are evaluated left to right, so the three floats fill x, y, z in the order
        // they are stored.
        nav.pos.pos = new Vector3(br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
        return nav;
    }

    static List<uint> ReadUInts(BinaryReader br)
    {
        // A negative n makes the List capacity constructor throw, and Load turns that into a
        // failed load.
        int n = br.ReadInt32();
        List<uint> list = new List<uint>(n);
        for (int i = 0; i < n; i++)
        {
            list.Add(br.ReadUInt32());
        }
        return list;
    }

    /// <summary>
    /// uint id, string name, string desc, int type, int group, bools canBeShown canRedo
    /// clientTrigManually recFinishCount needRecord forceTrace absTime needClientGetAward
    /// renameTask autoHelp, uints maxFinishCount timeLimit timeInterval targetTotalScore, int help
    /// type, string help param, nav pos (bool skip, bool valid, int map, float x y z), float nav
    /// radius; int count + conditions (ReadCond); int count + targets (uint desc, int finish method,
    /// uint nav config, nav pos, float radius, uint mine, uint list monsters, int number); int
    /// count + finish ops (int op, long value, int count + items: uint id, int number, bool bind,
    /// int prof, int gender, int min level).
    /// </summary>
    static UETaskDef.UETask ReadTask(BinaryReader br)
    {
        // Casting an int to an enum type does not validate it, so an unknown kind value is stored
        // as is rather than failing.
        UETaskDef.UETask t = new UETaskDef.UETask();
        t.taskId = br.ReadUInt32();
        t.taskName = br.ReadString();
        t.taskDesc = br.ReadString();
        t.taskType = (UETaskDef.TaskType)br.ReadInt32();
        t.groupID = br.ReadInt32();
        t.canBeShown = br.ReadBoolean();
        t.canRedo = br.ReadBoolean();
        t.clientTrigManually = br.ReadBoolean();
        t.recFinishCount = br.ReadBoolean();
        t.needRecord = br.ReadBoolean();
        t.forceTrace = br.ReadBoolean();
        t.absTime = br.ReadBoolean();
        t.needClientGetAward = br.ReadBoolean();
        t.renameTask = br.ReadBoolean();
        t.autoHelp = br.ReadBoolean();
        t.maxFinishCount = br.ReadUInt32();
        t.timeLimit = br.ReadUInt32();
        t.timeInterval = br.ReadUInt32();
        t.targetTotalScore = br.ReadUInt32();
        t.helpType = (UETaskDef.UETask.HelpType)br.ReadInt32();
        t.helpParam = br.ReadString();
        t.navParam = ReadNavPos(br);
        t.navRadius = br.ReadSingle();

        // Deliver conditions come first, then targets, then finish ops; each block starts with its
        // own int count.
        int condCount = br.ReadInt32();
        for (int i = 0; i < condCount; i++)
        {
            t.taskDeliverConds.Add(ReadCond(br));
        }

        int targetCount = br.ReadInt32();
        for (int i = 0; i < targetCount; i++)
        {
            // Every target gets fresh mine and monster parameter objects, so no two targets share
            // one.
            UETaskDef.UETask.TaskTarget target = new UETaskDef.UETask.TaskTarget();
            target.descriptID = br.ReadUInt32();
            target.finishMethod = (UETaskDef.EFinishMethod)br.ReadInt32();
            target.navConfigTID = br.ReadUInt32();
            target.navPos = ReadNavPos(br);
            target.navRadius = br.ReadSingle();
            target.targetMineParam = new UETaskDef.UETask.TaskTarget.TargetMineParam();
            target.targetMineParam.targetMineTID = br.ReadUInt32();
            target.targetMonParam = new UETaskDef.UETask.TaskTarget.TargetMonParam();
            // The monster list is the only variable-length part of a target; its count prefix is
            // read by ReadUInts.
            target.targetMonParam.targetMonTIDs = ReadUInts(br);
            target.targetNum = br.ReadInt32();
            t.taskTargets.Add(target);
        }

        int opCount = br.ReadInt32();
        for (int i = 0; i < opCount; i++)
        {
            UETaskDef.UETask.TaskFinishOp op = new UETaskDef.UETask.TaskFinishOp();
            op.taskOpertaion = (UETaskDef.ETaskOperation)br.ReadInt32();
            op.value = br.ReadInt64();
            // Sizes the award array directly. Zero gives an empty array, and a negative count
            // throws, which Load catches.
            int itemCount = br.ReadInt32();
            op.itemParam = new UETaskDef.UETask.ItemAwardParam();
            // The array is created even when there are no items, so awardItems is non-null for
            // every op read here.
            op.itemParam.awardItems = new UETaskDef.UETask.AwardItemInfo[itemCount];
            for (int j = 0; j < itemCount; j++)
            {
                // Each award item is exactly uint, int, bool, int, int, int, in that order.
                UETaskDef.UETask.AwardItemInfo item = new UETaskDef.UETask.AwardItemInfo();
                item.itemTemplID = br.ReadUInt32();
                item.itemNum = br.ReadInt32();
                item.bind = br.ReadBoolean();
                item.prof = br.ReadInt32();
                item.gender = br.ReadInt32();
                item.minLevel = br.ReadInt32();
                op.itemParam.awardItems[j] = item;
            }
            t.taskFinishOps.Add(op);
        }
        return t;
    }

    /// <summary>
    /// int ETaskCondition, then the parameter block of that kind (lists as a count and entries).
    /// </summary>
    static UETaskDef.UETask.TaskCond ReadCond(BinaryReader br)
    {
        // Only the parameter field that matches deliverCondType is set; the other parameter fields
        // stay at their defaults.
        UETaskDef.UETask.TaskCond c = new UETaskDef.UETask.TaskCond();
        c.deliverCondType = (UETaskDef.ETaskCondition)br.ReadInt32();
        // Each case must read exactly the bytes the writer stored for that kind. Object
        // initializers run their assignments left to right, so field order inside the braces is
        // read order. For example, the cash case reads currentCash and then originalCash, eight
        // bytes in total.
        switch (c.deliverCondType)
        {
            case UETaskDef.ETaskCondition.enumTCAchievementPoint:
                c.achievementParam = new UETaskDef.UETask.TaskCond.AchievementParam { achievementPoint = br.ReadInt32() };
                break;
            case UETaskDef.ETaskCondition.enumTCBattleScore:
                c.battleScoreParam = br.ReadInt32();
                break;
            case UETaskDef.ETaskCondition.enumTCBindState:
                c.bindParam = new UETaskDef.UETask.TaskCond.BindParam { bindState = br.ReadInt32() };
                break;
            case UETaskDef.ETaskCondition.enumTCBuff:
                {
                    // premBuffCond is read before the count; swapping them would misalign the
                    // block.
                    var p = new UETaskDef.UETask.TaskCond.BuffParam { premBuffCond = br.ReadBoolean(), premBuffs = new List<UETaskDef.UETask.PremBuffInfo>() };
                    // The stored count also bounds the loop, so a non-negative count yields a list
                    // of exactly that length, and a negative count yields an empty list.
                    p.premBuffNum = br.ReadInt32();
                    for (int i = 0; i < p.premBuffNum; i++)
                    {
                        p.premBuffs.Add(new UETaskDef.UETask.PremBuffInfo { buffId = br.ReadUInt32(), minBuffStack = br.ReadInt32(), premExistMeet = br.ReadBoolean() });
                    }
                    c.buffParam = p;
                }
                break;
            case UETaskDef.ETaskCondition.enumTCCard:
                c.cardParam = br.ReadInt32();
                break;
            case UETaskDef.ETaskCondition.enumTCCash:
                c.cashNumParam = new UETaskDef.UETask.TaskCond.CashNumParam { currentCash = br.ReadInt32(), originalCash = br.ReadInt32() };
                break;
            case UETaskDef.ETaskCondition.enumTCOnlyCash:
                c.cashParam = new UETaskDef.UETask.TaskCond.CashParam { cash = br.ReadInt64() };
                break;
            case UETaskDef.ETaskCondition.enumTCCls:
                {
                    var p = new UETaskDef.UETask.TaskCond.ClsParam { premProf = new List<int>() };
                    p.premProfNum = br.ReadInt32();
                    for (int i = 0; i < p.premProfNum; i++)
                    {
                        p.premProf.Add(br.ReadInt32());
                    }
                    c.clsParam = p;
                }
                break;
            case UETaskDef.ETaskCondition.enumTCCreateDays:
                // Three ints: creation type, start day, end day.
                c.createTimeParam = new UETaskDef.UETask.TaskCond.CreateTimeParam { CreateType = (UETaskDef.CreateTMType)br.ReadInt32(), CreateDay = br.ReadInt32(), EndDay = br.ReadInt32() };
                break;
            case UETaskDef.ETaskCondition.enumTCFaction:
                c.factionParam = new UETaskDef.UETask.TaskCond.FactionParam { faction = br.ReadInt32() };
                break;
            case UETaskDef.ETaskCondition.enumTCFight:
                c.fightParam = new UETaskDef.UETask.TaskCond.FightParam { premFightMin = br.ReadInt32(), premFightMax = br.ReadInt32() };
                break;
            case UETaskDef.ETaskCondition.enumTCFinishTaskCount:
                {
                    var p = new UETaskDef.UETask.TaskCond.FinishTaskParam { premFinishTaskCond = br.ReadBoolean(), premFinishTasks = new List<UETaskDef.UETask.FinishTaskCountInfo>() };
                    p.premFinishTaskNum = br.ReadInt32();
                    for (int i = 0; i < p.premFinishTaskNum; i++)
                    {
                        p.premFinishTasks.Add(new UETaskDef.UETask.FinishTaskCountInfo { taskId = br.ReadUInt32(), count = br.ReadInt32() });
                    }
                    c.finishTaskParam = p;
                }
                break;
            case UETaskDef.ETaskCondition.enumTCGender:
                c.genderParam = new UETaskDef.UETask.TaskCond.GenderParam { gender = br.ReadInt32() };
                break;
            case UETaskDef.ETaskCondition.enumTCIntimacy:
                c.intimacyParam = new UETaskDef.UETask.TaskCond.IntimacyParam { intimacyMin = br.ReadInt32(), intimacyMax = br.ReadInt32() };
                break;
            case UETaskDef.ETaskCondition.enumTCItem:
                {
                    var p = new UETaskDef.UETask.TaskCond.ItemParam { premItemCond = br.ReadBoolean(), premItems = new List<UETaskDef.UETask.PremItemInfo>() };
                    p.premItemNum = br.ReadInt32();
                    for (int i = 0; i < p.premItemNum; i++)
                    {
                        p.premItems.Add(new UETaskDef.UETask.PremItemInfo { itemTemplID = br.ReadUInt32(), itemNum = br.ReadInt32() });
                    }
                    c.itemParam = p;
                }
                break;
            case UETaskDef.ETaskCondition.enumTCLeagueMember:
                // Order is bool, int, bool: membership flag, caste, own-map check.
                c.leagueMemberParam = new UETaskDef.UETask.TaskCond.LeagueMemberParam { isLeagueMember = br.ReadBoolean(), leagueCaste = br.ReadInt32(), checkLeagueOwnMap = br.ReadBoolean() };
                break;
            case UETaskDef.ETaskCondition.enumTCLevel:
                c.lvParam = new UETaskDef.UETask.TaskCond.LvParam { premLvMin = br.ReadInt32(), premLvMax = br.ReadInt32() };
                break;
            case UETaskDef.ETaskCondition.enumTCMarry:
                c.marryParam = new UETaskDef.UETask.TaskCond.MarryParam { marryStatus = br.ReadInt32() };
                break;
            case UETaskDef.ETaskCondition.enumTCMoney:
                c.moneyParam = new UETaskDef.UETask.TaskCond.MoneyParam { money = br.ReadInt64() };
                break;
            case UETaskDef.ETaskCondition.enumTCOpenRegion:
                {
                    var p = new UETaskDef.UETask.TaskCond.WorldParam { regionIDS = new List<int>() };
                    p.regionNum = br.ReadInt32();
                    for (int i = 0; i < p.regionNum; i++)
                    {
                        p.regionIDS.Add(br.ReadInt32());
                    }
                    c.worldParam = p;
                }
                break;
            case UETaskDef.ETaskCondition.enumTCOpenTime:
                {
                    var p = new UETaskDef.UETask.TaskCond.OpenTimeParam();
                    // Unlike the other list kinds, this count is not kept on the parameter object;
                    // only the periods list records it.
                    int n = br.ReadInt32();
                    for (int i = 0; i < n; i++)
                    {
                        // Each period is three ints: weekDays, startSecond, endSecond.
                        p.periods.Add(new UETaskDef.UETask.TaskCond.OpenTimeParam.Period { weekDays = br.ReadInt32(), startSecond = br.ReadInt32(), endSecond = br.ReadInt32() });
                    }
                    c.openTimeParam = p;
                }
                break;
            case UETaskDef.ETaskCondition.enumTCOpenZone:
                // The nested initializers read map id, then x, y, z, then radius. Evaluation
                // follows source order, so those five reads match the stored order.
                c.zoneParam = new UETaskDef.UETask.TaskCond.ZoneParam
                {
                    zone = new UETaskDef.UETask.TaskZone
                    {
                        mapID = br.ReadInt32(),
                        pos = new UETaskDef.UETask.TaskPos { pos = new Vector3(br.ReadSingle(), br.ReadSingle(), br.ReadSingle()) },
                        radius = br.ReadSingle(),
                    }
                };
                break;
            case UETaskDef.ETaskCondition.enumTCPKValue:
                c.pkValueParam = br.ReadInt32();
                break;
            case UETaskDef.ETaskCondition.enumTCRepu:
                c.repuParam = br.ReadInt32();
                break;
            case UETaskDef.ETaskCondition.enumTCSkill:
                {
                    var p = new UETaskDef.UETask.TaskCond.SkillParam { premSkillCond = br.ReadBoolean(), premSkills = new List<UETaskDef.UETask.PremSkillInfo>() };
                    p.premSkillNum = br.ReadInt32();
                    for (int i = 0; i < p.premSkillNum; i++)
                    {
                        p.premSkills.Add(new UETaskDef.UETask.PremSkillInfo { skillId = br.ReadUInt32(), skillLv = br.ReadUInt32() });
                    }
                    c.skillParam = p;
                }
                break;
            case UETaskDef.ETaskCondition.enumTCTask:
                {
                    var p = new UETaskDef.UETask.TaskCond.TaskParam { premTaskCond = br.ReadBoolean(), premTasks = new List<UETaskDef.UETask.TaskProcessInfo>() };
                    p.premTaskNum = br.ReadInt32();
                    for (int i = 0; i < p.premTaskNum; i++)
                    {
                        p.premTasks.Add(new UETaskDef.UETask.TaskProcessInfo { taskId = br.ReadUInt32(), state = br.ReadInt32() });
                    }
                    c.taskParam = p;
                }
                break;
            case UETaskDef.ETaskCondition.enumTCTilte:
                c.titleParam = br.ReadInt32();
                break;
            case UETaskDef.ETaskCondition.enumTCVIPLevel:
                c.vipParam = new UETaskDef.UETask.TaskCond.VipParam { vipLevel = br.ReadInt32() };
                break;
            case UETaskDef.ETaskCondition.enumTCVital:
                c.vitalParam = new UETaskDef.UETask.TaskCond.VitalParam { premVital = br.ReadInt32() };
                break;
            default:
                // the kinds without a block (the server checks them): a scene id
                c.sceneParam = br.ReadInt32();
                break;
        }
        return c;
    }

    /// <summary>
    /// The group of the task's finish counter; -1 when it has none.
    /// </summary>
    public int GetGroupOrderIDByTaskID(uint taskId)
    {
        UETaskDef.UETask task = GetTaskTempByID(taskId);
        // The check returns -1 for a missing task, so callers can tell "no template" apart from
        // group 0.
        return task != null ? task.groupID : -1;
    }

    /// <summary>
    /// A text of the task data (a target description); formatValue, when given, fills its {0}.
    /// </summary>
    public string GetTaskDesStringByID(uint textId, uint formatValue = 0)
    {
        string text;
        if (!mTexts.TryGetValue(textId, out text))
        {
            return string.Empty;
        }
        // A formatValue of 0 disables formatting, so a count of 0 cannot be shown through {0}.
        // Texts without "{0}" are returned untouched. For example, "Collect {0} herbs" with 5
        // becomes "Collect 5 herbs", and with 0 it stays "Collect {0} herbs".
        return formatValue != 0 && text.Contains("{0}") ? string.Format(text, formatValue) : text;
    }

    public string GetTaskDesc(uint taskId)
    {
        UETaskDef.UETask task = GetTaskTempByID(taskId);
        return task != null ? task.taskDesc : string.Empty;
    }

    public string GetTaskName(uint taskId)
    {
        UETaskDef.UETask task = GetTaskTempByID(taskId);
        // An unknown task gives an empty string, and a known task without a name gives its id as
        // text.
        return task != null ? GetTaskNameStringByID(task.taskName, taskId) : string.Empty;
    }

    /// <summary>
    /// The name to show: the template's name, or the task id when it has none.
    /// </summary>
    public string GetTaskNameStringByID(string taskName, uint taskId)
    {
        // Example: task 1203 with an empty or null name shows "1203".
        return string.IsNullOrEmpty(taskName) ? taskId.ToString() : taskName;
    }

    /// <summary>
    /// Target targetIndex (its index) of task taskId.
    /// </summary>
    public UETaskDef.UETask.TaskTarget GetTaskTargetTemp(uint taskId, int targetIndex)
    {
        UETaskDef.UETask task = GetTaskTempByID(taskId);
        // An unknown task and an out-of-range index both return null, so callers can index without
        // checking the count first.
        if (task == null || targetIndex < 0 || targetIndex >= task.taskTargets.Count)
        {
            return null;
        }
        return task.taskTargets[targetIndex];
    }

    /// <summary>
    /// The task that has target target; 0 when none.
    /// </summary>
    public uint GetTaskIDOfTarget(UETaskDef.UETask.TaskTarget target)
    {
        // Linear scan over every task and its target list. The first match in dictionary
        // enumeration order wins, and List.Contains compares with the target type's Equals.
        foreach (UETaskDef.UETask task in mTasks.Values)
        {
            if (task.taskTargets.Contains(target))
            {
                return task.taskId;
            }
        }
        // 0 is the not-found value, so a task stored under id 0 cannot be told apart from "none".
        return 0;
    }

    public UETaskDef.UETask GetTaskTempByID(uint taskId)
    {
        UETaskDef.UETask task;
        return mTasks.TryGetValue(taskId, out task) ? task : null;
    }

    public UETaskDef.UETask GetTaskTempByID(int taskId)
    {
        // The cast reinterprets the bits in an unchecked context, so -1 becomes 4294967295 and
        // looks up that id rather than failing.
        return GetTaskTempByID((uint)taskId);
    }

    /// <summary>
    /// The achievement whose finish counter is group groupId, in taskId.
    /// </summary>
    public bool IsGroupIDPointToAchievementTask(int groupId, ref uint taskId)
    {
        // Scans all tasks and stops at the first match in dictionary enumeration order. taskId is
        // written only on success, so on a false return it keeps the caller's value.
        foreach (UETaskDef.UETask task in mTasks.Values)
        {
            if (task.groupID == groupId && task.IsAchievement())
            {
                taskId = task.taskId;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Both header values are set by Load from the first two ints of the data, before the text
    /// table.
    /// </summary>
    public int dataVersion;
    public int version;
}
