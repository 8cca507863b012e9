using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 115. Fields are marshalled in the order the handlers use them.
/// </summary>
public class UEGSS2CTaskList : UEGSCmd
{
    public List<TaskListInfo> _taskList;
    public List<int> _achievementList;
    public List<BountyFinishStateInfo> _bountyFinishState;
    public FinishedTaskListInfo _finishedTaskList;
    public TaskFinishCounterInfoInfo _taskFinishCounterInfo;

    public UEGSS2CTaskList() : base(115) { }

    public class TaskListInfo
    {
        public int taskTID;
        public int taskState;
        public int quality;
        public int timeStampReceiveTask;
        public int timeStampLastIO;
        public int timeUsedOnLastIO;
        public int timeLimit;
        public int finishedSubTargetList;
        public int NPCID;
        public int subTargetIDList;
        public int summonedUniteList;
        public int slotNumMap;
        public int canBeShown;

        public void UnMarshal(OctetsStreamLE os)
        {
            taskTID = os.unmarshal_int();
            taskState = os.unmarshal_int();
            quality = os.unmarshal_int();
            timeStampReceiveTask = os.unmarshal_int();
            timeStampLastIO = os.unmarshal_int();
            timeUsedOnLastIO = os.unmarshal_int();
            timeLimit = os.unmarshal_int();
            finishedSubTargetList = os.unmarshal_int();
            NPCID = os.unmarshal_int();
            subTargetIDList = os.unmarshal_int();
            summonedUniteList = os.unmarshal_int();
            slotNumMap = os.unmarshal_int();
            canBeShown = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(taskTID);
            os.marshal(taskState);
            os.marshal(quality);
            os.marshal(timeStampReceiveTask);
            os.marshal(timeStampLastIO);
            os.marshal(timeUsedOnLastIO);
            os.marshal(timeLimit);
            os.marshal(finishedSubTargetList);
            os.marshal(NPCID);
            os.marshal(subTargetIDList);
            os.marshal(summonedUniteList);
            os.marshal(slotNumMap);
            os.marshal(canBeShown);
        }
    }

    public class BountyFinishStateInfo
    {
        public int taskID;
        public int quality;
        public int subTargetIndex;

        public void UnMarshal(OctetsStreamLE os)
        {
            taskID = os.unmarshal_int();
            quality = os.unmarshal_int();
            subTargetIndex = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(taskID);
            os.marshal(quality);
            os.marshal(subTargetIndex);
        }
    }

    public class FinishedTaskListInfo
    {
        public int taskCount;
        public int arrBitset;

        public void UnMarshal(OctetsStreamLE os)
        {
            taskCount = os.unmarshal_int();
            arrBitset = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(taskCount);
            os.marshal(arrBitset);
        }
    }

    public class TaskFinishCounterInfoInfo
    {
        public int count;
        public int dataList;

        public void UnMarshal(OctetsStreamLE os)
        {
            count = os.unmarshal_int();
            dataList = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(count);
            os.marshal(dataList);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(_taskList.Count);
        for (int i = 0; i < _taskList.Count; i++)
            _taskList[i].Marshal(os);
        os.marshal(_achievementList.Count);
        for (int i = 0; i < _achievementList.Count; i++)
            os.marshal(_achievementList[i]);
        os.marshal(_bountyFinishState.Count);
        for (int i = 0; i < _bountyFinishState.Count; i++)
            _bountyFinishState[i].Marshal(os);
        _finishedTaskList.Marshal(os);
        _taskFinishCounterInfo.Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        int taskListCount = os.unmarshal_int();
        _taskList = new List<TaskListInfo>(taskListCount);
        for (int i = 0; i < taskListCount; i++)
        {
            TaskListInfo item = new TaskListInfo();
            item.UnMarshal(os);
            _taskList.Add(item);
        }
        int achievementListCount = os.unmarshal_int();
        _achievementList = new List<int>(achievementListCount);
        for (int i = 0; i < achievementListCount; i++)
            _achievementList.Add(os.unmarshal_int());
        int bountyFinishStateCount = os.unmarshal_int();
        _bountyFinishState = new List<BountyFinishStateInfo>(bountyFinishStateCount);
        for (int i = 0; i < bountyFinishStateCount; i++)
        {
            BountyFinishStateInfo item = new BountyFinishStateInfo();
            item.UnMarshal(os);
            _bountyFinishState.Add(item);
        }
        _finishedTaskList = new FinishedTaskListInfo();
        _finishedTaskList.UnMarshal(os);
        _taskFinishCounterInfo = new TaskFinishCounterInfoInfo();
        _taskFinishCounterInfo.UnMarshal(os);
    }
}
