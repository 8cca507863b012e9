using BelraVex;

/// <summary>
/// The host stands: the state it is in when it does nothing else (after entering the world,
/// after a revival, after a move or an interaction ends).
/// </summary>
public class UEHostStateStand : UEHostState
{
    public UEHostStateStand(UEHostFSM fsm)
        : base(fsm)
    {
        idState = STATE_ID.STATE_STAND;
    }

    /// <summary>
    /// Stands again: the stand action that fits (the fighting one while fighting).
    /// </summary>
    public override EVENT_RET OnEvent_Stand()
    {
        mHostPlayer.PlayStandAction(false, false);
        return EVENT_RET.PROCESSED;
    }

    public override EVENT_RET OnEvent_AutoMove()
    {
        return ChangeCurState(STATE_ID.STATE_AUTOMOVE, EVENT_ID.EVENT_HP_AUTOMOVE);
    }

    public override EVENT_RET OnEvent_Trace()
    {
        return ChangeCurState(STATE_ID.STATE_TRACE, EVENT_ID.EVENT_HP_TRACE);
    }

    public override EVENT_RET OnEvent_ServMove()
    {
        return ChangeCurState(STATE_ID.STATE_PATHMOVE, EVENT_ID.EVENT_SERVMOVE);
    }

    public override void BeforeChangeFromState(UEObjState preState, EVENT_ID evt)
    {
        base.BeforeChangeFromState(preState, evt);
        mHostPlayer.PlayStandAction(false, false);
    }
}
