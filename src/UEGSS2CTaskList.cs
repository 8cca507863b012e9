using System;
using System.Collections.Generic;
using GNET.Common;

/// <summary>
/// Server-to-client game command 115: the host's whole task state (active tasks, achievements to
/// collect, bounty progress, the finished-task bitset and the finish counters), as
/// UEHostTask.OnCmdActiveTaskList reads it.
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
        public byte[] arrBitset = new byte[0];
    }

    public class FinishCounterData
    {
        public uint groupID;
        public int updateTime;
        public int timeStampComplete;
        public int finishCount;
        public int timeStampDeliver;
    }

    public class TaskFinishCounterInfoInfo
    {
        public int count;
        public FinishCounterData[] dataList = new FinishCounterData[0];
    }

    // The active-task entries are InfoTask records, whose layout is not written yet.
    public override void UnMarshal(OctetsStreamLE os)
    {
        throw new NotImplementedException();
    }
}
