using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 116. Fields are marshalled in the order the handlers use them.
/// </summary>
public class UEGSS2CTaskVARData : UEGSCmd
{
    public TaskBaseInfo taskBase;
    public NotifyNewTaskInfo notifyNewTask;
    public NotifySlotSetNumInfo notifySlotSetNum;
    public NotifyTaskErrorInfo notifyTaskError;
    public NotifyTaskFinishedInfo notifyTaskFinished;
    public NotifySubTargetFinishedInfo notifySubTargetFinished;
    public NotifyProtectObjInfo notifyProtectObj;
    public NotifyFinishTimeInfo notifyFinishTime;

    public UEGSS2CTaskVARData() : base(116) { }

    public class TaskBaseInfo
    {
        public int id;
        public int reason;

        public void UnMarshal(OctetsStreamLE os)
        {
            id = os.unmarshal_int();
            reason = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(id);
            os.marshal(reason);
        }
    }

    public class NotifyNewTaskInfo
    {
        public int curTime;
        public int quality;
        public int subTags;

        public void UnMarshal(OctetsStreamLE os)
        {
            curTime = os.unmarshal_int();
            quality = os.unmarshal_int();
            subTags = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(curTime);
            os.marshal(quality);
            os.marshal(subTags);
        }
    }

    public class NotifySlotSetNumInfo
    {
        public int slotNum;
        public int slotID;

        public void UnMarshal(OctetsStreamLE os)
        {
            slotNum = os.unmarshal_int();
            slotID = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(slotNum);
            os.marshal(slotID);
        }
    }

    public class NotifyTaskErrorInfo
    {
        public int errCode;

        public void UnMarshal(OctetsStreamLE os)
        {
            errCode = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(errCode);
        }
    }

    public class NotifyTaskFinishedInfo
    {
        public int state;

        public void UnMarshal(OctetsStreamLE os)
        {
            state = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(state);
        }
    }

    public class NotifySubTargetFinishedInfo
    {
        public int subTargetIdx;

        public void UnMarshal(OctetsStreamLE os)
        {
            subTargetIdx = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(subTargetIdx);
        }
    }

    public class NotifyProtectObjInfo
    {
        public int objID;

        public void UnMarshal(OctetsStreamLE os)
        {
            objID = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(objID);
        }
    }

    public class NotifyFinishTimeInfo
    {
        public int timeStampComplete;
        public int finishCount;
        public int updateTime;
        public int timeStampDeliver;

        public void UnMarshal(OctetsStreamLE os)
        {
            timeStampComplete = os.unmarshal_int();
            finishCount = os.unmarshal_int();
            updateTime = os.unmarshal_int();
            timeStampDeliver = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(timeStampComplete);
            os.marshal(finishCount);
            os.marshal(updateTime);
            os.marshal(timeStampDeliver);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        taskBase.Marshal(os);
        notifyNewTask.Marshal(os);
        notifySlotSetNum.Marshal(os);
        notifyTaskError.Marshal(os);
        notifyTaskFinished.Marshal(os);
        notifySubTargetFinished.Marshal(os);
        notifyProtectObj.Marshal(os);
        notifyFinishTime.Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        taskBase = new TaskBaseInfo();
        taskBase.UnMarshal(os);
        notifyNewTask = new NotifyNewTaskInfo();
        notifyNewTask.UnMarshal(os);
        notifySlotSetNum = new NotifySlotSetNumInfo();
        notifySlotSetNum.UnMarshal(os);
        notifyTaskError = new NotifyTaskErrorInfo();
        notifyTaskError.UnMarshal(os);
        notifyTaskFinished = new NotifyTaskFinishedInfo();
        notifyTaskFinished.UnMarshal(os);
        notifySubTargetFinished = new NotifySubTargetFinishedInfo();
        notifySubTargetFinished.UnMarshal(os);
        notifyProtectObj = new NotifyProtectObjInfo();
        notifyProtectObj.UnMarshal(os);
        notifyFinishTime = new NotifyFinishTimeInfo();
        notifyFinishTime.UnMarshal(os);
    }
}
