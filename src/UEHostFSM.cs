using System;
using System.Collections.Generic;
using UnityEngine;

public class UEHostFSM : UEObjFSM
{
    /// <summary>
    /// The stuck check of the host's automatic move.
    /// </summary>
    public class AutoMoveState
    {
        public void ResetCnt()
        {
            throw new NotImplementedException();
        }
    }

    public UEHostInstr AfterMoveInstr;
    public AutoMoveState AutoMove = new AutoMoveState();

    public EVENT_RET OnEvent(EVENT_ID evt)
    {
        throw new NotImplementedException();
    }

    public UEHostStateControlled GetCurStateAs_Controlled()
    {
        return curState as UEHostStateControlled;
    }

    /// <summary>
    /// What the player pushes on the screen (the joystick).
    /// </summary>
    public class PushState
    {
        public bool JoystickPush;
    }

    public UEHostStatePathMove GetCurStateAs_PathMove()
    {
        throw new NotImplementedException();
    }

    public UEHostPlayer HostPlayer;
    public PushState PushInfo = new PushState();
    public UESkillVisual SkillVisual;
}
