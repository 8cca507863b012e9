/*
 * Carries one server report about one task and converts it to and from the stream. Marshal writes
 * the command base, then the task id and the reason byte, then only the block the reason selects.
 * UnMarshal reads the same layout in the same order, so the two switches must list the same cases
 * with the same field order and types. The reason is both a data field and the tag that picks
 * which one of the seven notification objects is in use. A reason with no case adds no bytes after
 * the reason.
 */
using GNET.Common;

/// <summary>
/// Server-to-client game command 116: one change of one task. The base part (task id and reason)
/// comes first; the reason then decides which one notification follows, and the others stay null.
/// </summary>
public class UEGSS2CTaskVARData : UEGSCmd
{
    /// <summary>
    /// UnMarshal always rebuilds this field, and Marshal needs it non-null because it writes id and
    /// reason before anything else.
    /// </summary>
    public TaskBaseInfo taskBase;
    /// <summary>
    /// The seven notification fields from here on are alternatives: Marshal reads only the one that
    /// matches taskBase.reason, so only that one has to be set, and UnMarshal creates only that
    /// one.
    /// </summary>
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
        public uint id;
        public byte reason;
    }

    /// <summary>
    /// A list of tag indexes with its length in front, sent with a new task; size is a byte, so at
    /// most 255 entries fit.
    /// </summary>
    public class SubTagsInfo
    {
        public byte size;
        /// <summary>
        /// Starts empty, so a fresh SubTagsInfo with size 0 marshals without touching the array;
        /// once size is raised, the array must hold at least size entries or Marshal throws on
        /// indexing.
        /// </summary>
        public uint[] tagsIndex = new uint[0];
    }

    public class NotifyNewTaskInfo
    {
        public uint curTime;
        public int quality;
        /// <summary>
        /// Built in advance so Marshal can read subTags.size of a new NotifyNewTaskInfo without a
        /// null check.
        /// </summary>
        public SubTagsInfo subTags = new SubTagsInfo();
    }

    public class NotifySlotSetNumInfo
    {
        public int slotID;
        public int slotNum;
    }

    public class NotifyTaskErrorInfo
    {
        public int errCode;
    }

    public class NotifyTaskFinishedInfo
    {
        public int state;
    }

    public class NotifySubTargetFinishedInfo
    {
        public int subTargetIdx;
    }

    public class NotifyProtectObjInfo
    {
        public int objID;
    }

    public class NotifyFinishTimeInfo
    {
        public int updateTime;
        public uint timeStampComplete;
        public int finishCount;
        public uint timeStampDeliver;
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(taskBase.id);
        os.marshal(taskBase.reason);
        // The reason byte just written is compared with the ServerNotification values cast to
        // byte; a reason outside these cases ends the body right after the reason.
        switch (taskBase.reason)
        {
            case (byte)UETaskDef.ServerNotification.TASK_SVR_NOTIFY_NEW:
                os.marshal(notifyNewTask.curTime);
                os.marshal(notifyNewTask.quality);
                os.marshal(notifyNewTask.subTags.size);
                // Writes exactly size entries, not tagsIndex.Length: with size 2 and an array of
                // 5, only the first two indexes go out, which matches the two the reader will
                // expect.
                for (int i = 0; i < notifyNewTask.subTags.size; i++)
                    os.marshal(notifyNewTask.subTags.tagsIndex[i]);
                break;
            case (byte)UETaskDef.ServerNotification.TASK_SVR_NOTIFY_SLOT_SET_NUM:
                os.marshal(notifySlotSetNum.slotID);
                os.marshal(notifySlotSetNum.slotNum);
                break;
            case (byte)UETaskDef.ServerNotification.TASK_SVR_NOTIFY_ERROR_CODE:
                os.marshal(notifyTaskError.errCode);
                break;
            case (byte)UETaskDef.ServerNotification.TASK_SVR_NOTIFY_FINISHED:
                os.marshal(notifyTaskFinished.state);
                break;
            case (byte)UETaskDef.ServerNotification.TASK_SVR_NOTIFY_SUB_FINISHED:
                os.marshal(notifySubTargetFinished.subTargetIdx);
                break;
            case (byte)UETaskDef.ServerNotification.TASK_SVR_NOTIFY_PROTECT_OBJ:
                os.marshal(notifyProtectObj.objID);
                break;
            case (byte)UETaskDef.ServerNotification.TASK_SVR_NOTIFY_FINISH_TIME:
                os.marshal(notifyFinishTime.updateTime);
                os.marshal(notifyFinishTime.timeStampComplete);
                os.marshal(notifyFinishTime.finishCount);
                os.marshal(notifyFinishTime.timeStampDeliver);
                break;
        }
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // A new TaskBaseInfo on every read replaces any earlier one, so the id and reason always
        // come from this stream.
        taskBase = new TaskBaseInfo();
        taskBase.id = os.unmarshal_uint();
        taskBase.reason = os.unmarshal_byte();
        // Reasons without a notification (give up, complete, records cleared ...) carry nothing more.
        switch (taskBase.reason)
        {
            case (byte)UETaskDef.ServerNotification.TASK_SVR_NOTIFY_NEW:
                notifyNewTask = new NotifyNewTaskInfo();
                notifyNewTask.curTime = os.unmarshal_uint();
                notifyNewTask.quality = os.unmarshal_int();
                notifyNewTask.subTags.size = os.unmarshal_byte();
                // The array is sized from the size byte just read, so size 0 gives an empty array
                // and size 3 means three uints are read next.
                notifyNewTask.subTags.tagsIndex = new uint[notifyNewTask.subTags.size];
                for (int i = 0; i < notifyNewTask.subTags.size; i++)
                    notifyNewTask.subTags.tagsIndex[i] = os.unmarshal_uint();
                break;
            case (byte)UETaskDef.ServerNotification.TASK_SVR_NOTIFY_SLOT_SET_NUM:
                notifySlotSetNum = new NotifySlotSetNumInfo();
                notifySlotSetNum.slotID = os.unmarshal_int();
                notifySlotSetNum.slotNum = os.unmarshal_int();
                break;
            case (byte)UETaskDef.ServerNotification.TASK_SVR_NOTIFY_ERROR_CODE:
                notifyTaskError = new NotifyTaskErrorInfo();
                notifyTaskError.errCode = os.unmarshal_int();
                break;
            case (byte)UETaskDef.ServerNotification.TASK_SVR_NOTIFY_FINISHED:
                notifyTaskFinished = new NotifyTaskFinishedInfo();
                notifyTaskFinished.state = os.unmarshal_int();
                break;
            case (byte)UETaskDef.ServerNotification.TASK_SVR_NOTIFY_SUB_FINISHED:
                notifySubTargetFinished = new NotifySubTargetFinishedInfo();
                notifySubTargetFinished.subTargetIdx = os.unmarshal_int();
                break;
            case (byte)UETaskDef.ServerNotification.TASK_SVR_NOTIFY_PROTECT_OBJ:
                notifyProtectObj = new NotifyProtectObjInfo();
                notifyProtectObj.objID = os.unmarshal_int();
                break;
            case (byte)UETaskDef.ServerNotification.TASK_SVR_NOTIFY_FINISH_TIME:
                notifyFinishTime = new NotifyFinishTimeInfo();
                notifyFinishTime.updateTime = os.unmarshal_int();
                notifyFinishTime.timeStampComplete = os.unmarshal_uint();
                notifyFinishTime.finishCount = os.unmarshal_int();
                notifyFinishTime.timeStampDeliver = os.unmarshal_uint();
                break;
        }
    }
}
