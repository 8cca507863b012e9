/*
 * Base for the host character's FSM states. It caches the FSM and its host player when it is
 * built, and answers each host-only event with NORESPONSE by default, so a subclass overrides only
 * the events it handles. On a skill interrupt or on death it stops the FSM's skill visual before
 * the rest of the handling.
 */
using UnityEngine;
using BelraVex;

/*********************************************************************/
// UEHostState : 主角状态基类（主角有Host前缀，其他类也有相似的前缀）
/*********************************************************************/

public class UEHostState : UEObjState
{
    protected UEHostFSM mHostFSM;
    protected UEHostPlayer mHostPlayer;

    /// <summary>
    /// mHostPlayer is read from the FSM once, here, and every host handler in the subclasses uses
    /// this cached reference.
    /// </summary>
    public UEHostState(UEHostFSM fsm)
        : base(fsm)
    {
        mHostFSM = fsm;
        mHostPlayer = mHostFSM.HostPlayer;
    }

    /// <summary>
    /// Each host-only event handler in this class returns NORESPONSE, meaning this state does not
    /// handle the event unless a subclass overrides it.
    /// </summary>
    public virtual EVENT_RET OnEvent_Cancel()
    {
        return EVENT_RET.NORESPONSE;
    }

    public virtual EVENT_RET OnEvent_Jump()
    {
        return EVENT_RET.NORESPONSE;
    }

    public virtual EVENT_RET OnEvent_AutoMove()
    {
        return EVENT_RET.NORESPONSE;
    }

    public virtual EVENT_RET OnEvent_Mine()
    {
        return EVENT_RET.NORESPONSE;
    }

    public virtual EVENT_RET OnEvent_Use()
    {
        return EVENT_RET.NORESPONSE;
    }

    public virtual EVENT_RET OnEvent_TouchDown()
    {
        return EVENT_RET.NORESPONSE;
    }

    public virtual EVENT_RET OnEvent_Trace()
    {
        return EVENT_RET.NORESPONSE;
    }

    public virtual EVENT_RET OnEvent_ServMove()
    {
        return EVENT_RET.NORESPONSE;
    }

    public virtual EVENT_RET OnEvent_Loot()
    {
        return EVENT_RET.NORESPONSE;
    }
    public virtual EVENT_RET OnEvent_Service()
    {
        return EVENT_RET.NORESPONSE;
    }

    public virtual EVENT_RET OnEvent_ResetHostPos()
    {
        return EVENT_RET.NORESPONSE;
    }

    /// <summary>
    /// Returns PROCESSED even when no skill visual exists.
    /// </summary>
    public override EVENT_RET OnEvent_InterruptSkill()
    {
        if (mHostFSM.SkillVisual != null)
        {
            mHostFSM.SkillVisual.StopSkill(true);
        }
        return EVENT_RET.PROCESSED;
    }

    public override EVENT_RET OnEvent_Dead()
    {
        if (mHostFSM.SkillVisual != null)
        {
            mHostFSM.SkillVisual.StopSkill(true);
        }
        return base.OnEvent_Dead();
    }

    /// <summary>
    /// The base model-loaded handling runs first, then the stand action plays, with BornInSight
    /// passed as its first argument.
    /// </summary>
    public override void OnModelLoaded()
    {
        base.OnModelLoaded();
        mHostPlayer.PlayStandAction(mHostPlayer.BornInSight, false);
    }

    /// <summary>
    /// Returning false when there is no host player lets subclasses that check base.Tick stop
    /// early.
    /// </summary>
    public override bool Tick(uint deltime)
    {
        if (mHostPlayer == null)
            return false;

        return base.Tick(deltime);
    }
}
