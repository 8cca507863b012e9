/*
 * Serializes command 115 as five sections in a fixed order: active tasks, achievement ids, bounty
 * states, the finished-task count with its bitset, and the finish counters. Marshal and UnMarshal
 * walk these sections identically. Each task entry is a fixed run of scalars followed by two uint
 * lists, a list of longs and an int-to-int map. MarshalUInts and UnMarshalUInts share the
 * count-then-values form used for the uint lists. UnMarshal replaces every field with new objects
 * instead of filling the existing ones.
 */
using System.Collections.Generic;
using GNET.Common;

/// <summary>
/// Server-to-client game command 115: the host's whole task state (active tasks, achievements to
/// collect, bounty progress, the finished-task bitset and the finish counters), as
/// UEHostTask.OnCmdActiveTaskList reads it; lists and maps go as a count and their entries.
/// </summary>
public class UEGSS2CTaskList : UEGSCmd
{
    public List<InfoTask> _taskList = new List<InfoTask>();
    public List<uint> _achievementList = new List<uint>();
    public List<BountyFinishStateInfo> _bountyFinishState = new List<BountyFinishStateInfo>();
    public FinishedTaskListInfo _finishedTaskList = new FinishedTaskListInfo();
    public TaskFinishCounterInfoInfo _taskFinishCounterInfo = new TaskFinishCounterInfoInfo();

    public UEGSS2CTaskList() : base(115) { }

    public class BountyFinishStateInfo
    {
        public uint taskID;
        public byte quality;
        public byte subTargetIndex;
    }

    public class FinishedTaskListInfo
    {
        public int taskCount;
        /// <summary>
        /// arrBitset starts empty, so a default-built instance marshals a zero-length block.
        /// </summary>
        public byte[] arrBitset = new byte[0];
    }

    public class FinishCounterData
    {
        public uint groupID;
        public int updateTime;
        public uint timeStampComplete;
        public int finishCount;
        public uint timeStampDeliver;
    }

    public class TaskFinishCounterInfoInfo
    {
        public int count;
        public FinishCounterData[] dataList = new FinishCounterData[0];
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(_taskList.Count);
        foreach (InfoTask task in _taskList)
        {
            os.marshal(task.taskTID);
            os.marshal(task.taskState);
            os.marshal(task.quality);
            os.marshal(task.timeStampReceiveTask);
            os.marshal(task.timeStampLastIO);
            os.marshal(task.timeUsedOnLastIO);
            os.marshal(task.timeLimit);
            // A null sub-list inside a task is written as count 0, here through MarshalUInts and
            // below through the ?? fallbacks. After a round trip it therefore comes back as an
            // empty collection, not null.
            MarshalUInts(os, task.finishedSubTargetList);
            os.marshal(task.NPCID);
            MarshalUInts(os, task.subTargetIDList);
            List<long> united = task.summonedUniteList ?? new List<long>();
            os.marshal(united.Count);
            foreach (long id in united)
                os.marshal(id);
            Dictionary<int, int> slots = task.slotNumMap ?? new Dictionary<int, int>();
            os.marshal(slots.Count);
            // Map entries go out as key-value pairs in the dictionary's enumeration order; the
            // reader does not depend on that order.
            foreach (KeyValuePair<int, int> pair in slots)
            {
                os.marshal(pair.Key);
                os.marshal(pair.Value);
            }
        }
        MarshalUInts(os, _achievementList);
        os.marshal(_bountyFinishState.Count);
        foreach (BountyFinishStateInfo bounty in _bountyFinishState)
        {
            os.marshal(bounty.taskID);
            os.marshal(bounty.quality);
            os.marshal(bounty.subTargetIndex);
        }
        // taskCount is written as its own int ahead of the bitset block, and UnMarshal reads it
        // back in that position before ReadBytes.
        os.marshal(_finishedTaskList.taskCount);
        UEGSCmdCodec.WriteBytes(os, _finishedTaskList.arrBitset);
        os.marshal(_taskFinishCounterInfo.count);
        // The loop runs to count, not to dataList.Length, so count must not exceed the length of
        // dataList when marshalling.
        for (int i = 0; i < _taskFinishCounterInfo.count; i++)
        {
            FinishCounterData data = _taskFinishCounterInfo.dataList[i];
            os.marshal(data.groupID);
            os.marshal(data.updateTime);
            os.marshal(data.timeStampComplete);
            os.marshal(data.finishCount);
            os.marshal(data.timeStampDeliver);
        }
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        int taskCount = os.unmarshal_int();
        // The count read first only sets the list's capacity; a count of 0 skips the loop and
        // leaves an empty list.
        _taskList = new List<InfoTask>(taskCount);
        for (int i = 0; i < taskCount; i++)
        {
            InfoTask task = new InfoTask();
            task.taskTID = os.unmarshal_uint();
            task.taskState = os.unmarshal_int();
            task.quality = os.unmarshal_int();
            task.timeStampReceiveTask = os.unmarshal_uint();
            task.timeStampLastIO = os.unmarshal_uint();
            task.timeUsedOnLastIO = os.unmarshal_uint();
            task.timeLimit = os.unmarshal_uint();
            task.finishedSubTargetList = UnMarshalUInts(os);
            task.NPCID = os.unmarshal_long();
            task.subTargetIDList = UnMarshalUInts(os);
            int unitedCount = os.unmarshal_int();
            task.summonedUniteList = new List<long>(unitedCount);
            for (int j = 0; j < unitedCount; j++)
                task.summonedUniteList.Add(os.unmarshal_long());
            int slotCount = os.unmarshal_int();
            task.slotNumMap = new Dictionary<int, int>(slotCount);
            for (int j = 0; j < slotCount; j++)
            {
                int slot = os.unmarshal_int();
                // Because the indexer assigns, a repeated slot key keeps its last value: entries
                // (2,4) then (2,7) leave one entry with slotNumMap[2] = 7.
                task.slotNumMap[slot] = os.unmarshal_int();
            }
            _taskList.Add(task);
        }
        _achievementList = UnMarshalUInts(os);
        int bountyCount = os.unmarshal_int();
        _bountyFinishState = new List<BountyFinishStateInfo>(bountyCount);
        for (int i = 0; i < bountyCount; i++)
        {
            BountyFinishStateInfo bounty = new BountyFinishStateInfo();
            bounty.taskID = os.unmarshal_uint();
            // quality and subTargetIndex are single bytes on the wire, matching the byte fields
            // that Marshal writes.
            bounty.quality = os.unmarshal_byte();
            bounty.subTargetIndex = os.unmarshal_byte();
            _bountyFinishState.Add(bounty);
        }
        _finishedTaskList = new FinishedTaskListInfo();
        _finishedTaskList.taskCount = os.unmarshal_int();
        _finishedTaskList.arrBitset = UEGSCmdCodec.ReadBytes(os);
        _taskFinishCounterInfo = new TaskFinishCounterInfoInfo();
        _taskFinishCounterInfo.count = os.unmarshal_int();
        // dataList is sized by count, so after UnMarshal, count equals dataList.Length.
        _taskFinishCounterInfo.dataList = new FinishCounterData[_taskFinishCounterInfo.count];
        for (int i = 0; i < _taskFinishCounterInfo.count; i++)
        {
            FinishCounterData data = new FinishCounterData();
            data.groupID = os.unmarshal_uint();
            data.updateTime = os.unmarshal_int();
            data.timeStampComplete = os.unmarshal_uint();
            data.finishCount = os.unmarshal_int();
            data.timeStampDeliver = os.unmarshal_uint();
            _taskFinishCounterInfo.dataList[i] = data;
        }
    }

    /// <summary>
    /// Writes a uint list as its count followed by each value, treating a null list as empty. For
    /// {5, 9}, the stream gets 2, 5, 9.
    /// </summary>
    private static void MarshalUInts(OctetsStreamLE os, List<uint> values)
    {
        values = values ?? new List<uint>();
        os.marshal(values.Count);
        foreach (uint value in values)
            os.marshal(value);
    }

    /// <summary>
    /// Reads the count-then-values form that MarshalUInts writes and always returns a new list,
    /// which is empty when count is 0.
    /// </summary>
    private static List<uint> UnMarshalUInts(OctetsStreamLE os)
    {
        int count = os.unmarshal_int();
        List<uint> values = new List<uint>(count);
        for (int i = 0; i < count; i++)
            values.Add(os.unmarshal_uint());
        return values;
    }
}
