/// <summary>
/// One state of a world object's state machine. The base answers NORESPONSE to every event;
/// a state overrides what it handles.
/// </summary>
public class UEObjState
{
    protected UEObjFSM mFSM;

    public UEObjState(UEObjFSM fsm)
    {
        mFSM = fsm;
    }

    public STATE_ID idState { get; protected set; }

    /// <summary>
    /// Entering this state from preState (null when the machine had none).
    /// </summary>
    public virtual void BeforeChangeFromState(UEObjState preState, EVENT_ID evt)
    {
    }

    /// <summary>
    /// Leaving this state for nextState.
    /// </summary>
    public virtual void BeforeLeaveState(STATE_ID nextState, EVENT_ID evt)
    {
    }

    public virtual void ResetState()
    {
    }

    public EVENT_RET ChangeCurState(STATE_ID id, EVENT_ID evt)
    {
        return mFSM.ChangeCurState(id, evt);
    }

    public EVENT_RET ChangeToStand(EVENT_ID evt)
    {
        return ChangeCurState(STATE_ID.STATE_STAND, evt);
    }

    public virtual EVENT_RET OnEvent_Stand()
    {
        return EVENT_RET.NORESPONSE;
    }

    public virtual EVENT_RET OnEvent_Dead()
    {
        return ChangeCurState(STATE_ID.STATE_DEAD, EVENT_ID.EVENT_DEAD);
    }

    public virtual EVENT_RET OnEvent_Controlled()
    {
        return EVENT_RET.NORESPONSE;
    }

    public virtual EVENT_RET OnEvent_Hugged()
    {
        return EVENT_RET.NORESPONSE;
    }

    public virtual EVENT_RET OnEvent_FrunitureInteraction()
    {
        return EVENT_RET.NORESPONSE;
    }

    public virtual EVENT_RET OnEvent_InterruptSkill()
    {
        return EVENT_RET.NORESPONSE;
    }

    public virtual void OnModelLoaded()
    {
    }

    /// <summary>
    /// False when the state has nothing more to do this frame.
    /// </summary>
    public virtual bool Tick(uint deltime)
    {
        return true;
    }
}
