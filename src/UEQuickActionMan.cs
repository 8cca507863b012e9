using System;
using System.Collections.Generic;
using UnityEngine;

public class UEQuickActionMan
{
    public void AddNewAction(UEQuickActionMan.ActionType a0, uint a1)
    {
        throw new NotImplementedException();
    }

    public void FinishCurAction(bool a0)
    {
        throw new NotImplementedException();
    }

    public void PauseCounter(bool a0)
    {
        throw new NotImplementedException();
    }

    public void StopCurAction(UEQuickActionMan.ActionType a0)
    {
        throw new NotImplementedException();
    }

    public void Tick(uint a0)
    {
        throw new NotImplementedException();
    }

    public enum ActionType
    {
        ACTIVE_FLASH,
        MOUNT_TIME_LIMIT_ACTIVE,
        MOUNT_UNLOCK,
        NEW_EQUIP,
        UNLOCK_SKIN,
        UPGRADE_ADVENTURE,
    }
}
