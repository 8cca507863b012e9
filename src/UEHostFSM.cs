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
        // milliseconds the automatic move has gone on without getting closer to its goal
        public uint StuckCnt;

        /// <summary>
        /// Starts the stuck check again (a world was just loaded: the load time is no stuck time).
        /// </summary>
        public void ResetCnt()
        {
            StuckCnt = 0;
        }
    }

    public UEHostInstr AfterMoveInstr;
    public AutoMoveState AutoMove = new AutoMoveState();

    /// <summary>
    /// Hands an event to the state the host is in; NORESPONSE when it is in none.
    /// </summary>
    public EVENT_RET OnEvent(EVENT_ID evt)
    {
        UEHostState state = curState as UEHostState;
        if (state == null)
        {
            return EVENT_RET.NORESPONSE;
        }
        switch (evt)
        {
            case EVENT_ID.EVENT_STAND:
                return state.OnEvent_Stand();
            case EVENT_ID.EVENT_HP_AUTOMOVE:
                return state.OnEvent_AutoMove();
            case EVENT_ID.EVENT_HP_TRACE:
                return state.OnEvent_Trace();
            case EVENT_ID.EVENT_CONTROLLED:
                return state.OnEvent_Controlled();
            case EVENT_ID.EVENT_DEAD:
                return state.OnEvent_Dead();
            case EVENT_ID.EVENT_SERVMOVE:
                return state.OnEvent_ServMove();
            default:
                return EVENT_RET.NORESPONSE;
        }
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
        return curState as UEHostStatePathMove;
    }

    public UEHostPlayer HostPlayer;
    public PushState PushInfo = new PushState();
    public UESkillVisual SkillVisual;
}
