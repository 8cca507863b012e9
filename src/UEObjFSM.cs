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
    /// The owner's dying bit changed: the machine goes to the state that fits it.
    /// </summary>
    public void OnDyingStateChanged()
    {
        throw new System.NotImplementedException();
    }

    public void OnFloatingStateChanged()
    {
        throw new System.NotImplementedException();
    }

    public void OnFighingStateChanged()
    {
        throw new System.NotImplementedException();
    }

    public bool Tick(uint deltime)
    {
        return curState != null && curState.Tick(deltime);
    }
}
