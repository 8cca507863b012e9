using System;
using UnityEngine;

/// <summary>
/// A mount whose unlock task (MOUNT_UNLOCK) or time-limited activation task
/// (MOUNT_TIME_LIMIT_ACTIVE) the host just finished: offered while the mount can still be unlocked
/// or activated; its button sends that request.
/// </summary>
public class UEQuickMountAction : UEQuickActionBase
{
    public uint mountID;

    public UEQuickMountAction(UEQuickActionMan.ActionType actionType, UEQuickActionMan quickActionMan)
        : base(actionType, quickActionMan)
    {
    }

    public override void SetData(object data)
    {
        mountID = Convert.ToUInt32(data);
    }

    public override void DoAction()
    {
        if (type == UEQuickActionMan.ActionType.MOUNT_UNLOCK)
        {
            UEC2SCmd.CmdMountUnlock((int)mountID);
        }
        else
        {
            UEC2SCmd.CmdMountTimeLimitActive(mountID);
        }
    }

    public override uint GetID()
    {
        return mountID;
    }

    public override bool CanShow()
    {
        UEHostMount mount = UEGlobal.GetHostMount();
        if (mount == null)
        {
            return false;
        }
        return type == UEQuickActionMan.ActionType.MOUNT_UNLOCK ? mount.CanMountUnlock((int)mountID) : mount.CanMountBeTimeActive((int)mountID);
    }
}
