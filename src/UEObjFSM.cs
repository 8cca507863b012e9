using System.Collections.Generic;

/// <summary>
/// The state machine of a world object: its states by id and the one it is in. A state changes
/// through ChangeCurState, which tells the old state it is left and the new one it is entered.
/// </summary>
public class UEObjFSM
{
    protected Dictionary<STATE_ID, UEObjState> mStates = new Dictionary<STATE_ID, UEObjState>();

    public UEObjState curState { get; protected set; }

    public void AddState(UEObjState state)
    {
        mStates[state.idState] = state;
    }

    public UEObjState GetState(STATE_ID id)
    {
        UEObjState state;
        mStates.TryGetValue(id, out state);
        return state;
    }

    /// <summary>
    /// NORESPONSE when the machine has no such state.
    /// </summary>
    public EVENT_RET ChangeCurState(STATE_ID id, EVENT_ID evt)
    {
        UEObjState next = GetState(id);
        if (next == null)
            return EVENT_RET.NORESPONSE;

        UEObjState prev = curState;
        if (prev != null)
        {
            prev.BeforeLeaveState(id, evt);
        }
        next.BeforeChangeFromState(prev, evt);
        curState = next;
        return EVENT_RET.PROCESSED;
    }

    public UENPCStateMove GetCurStateAs_Move()
    {
        return curState as UENPCStateMove;
    }

    public UEObjStateWeddingParade GetCurStateAs_WeddingParade()
    {
        return curState as UEObjStateWeddingParade;
    }

    /// <summary>
    /// The owner's dying bit changed: a standing owner stands again in the pose that fits it.
    /// </summary>
    public void OnDyingStateChanged()
    {
        Restand();
    }

    /// <summary>
    /// The owner's floating bit changed: the same.
    /// </summary>
    public void OnFloatingStateChanged()
    {
        Restand();
    }

    /// <summary>
    /// The owner went into or out of fighting: a standing owner takes the stance that fits.
    /// </summary>
    public void OnFighingStateChanged()
    {
        Restand();
    }

    private void Restand()
    {
        if (curState != null && curState.idState == STATE_ID.STATE_STAND)
        {
            curState.OnEvent_Stand();
        }
    }

    public bool Tick(uint deltime)
    {
        return curState != null && curState.Tick(deltime);
    }
}
