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

    public override EVENT_RET OnEvent_Stand()
    {
        return EVENT_RET.PROCESSED;
    }

    public override void BeforeChangeFromState(UEObjState preState, EVENT_ID evt)
    {
        base.BeforeChangeFromState(preState, evt);
        mHostPlayer.PlayStandAction(false, false);
    }
}
