/// <summary>
/// What the host's own walks (an auto move, a trace) answer alike: another walk, standing and a
/// move by the server take over.
/// </summary>
public class UEHostStateWalk : UEHostState
{
    public UEHostStateWalk(UEHostFSM fsm)
        : base(fsm)
    {
    }

    public override EVENT_RET OnEvent_AutoMove()
    {
        return ChangeCurState(STATE_ID.STATE_AUTOMOVE, EVENT_ID.EVENT_HP_AUTOMOVE);
    }

    public override EVENT_RET OnEvent_Trace()
    {
        return ChangeCurState(STATE_ID.STATE_TRACE, EVENT_ID.EVENT_HP_TRACE);
    }

    public override EVENT_RET OnEvent_Stand()
    {
        return ChangeToStand(EVENT_ID.EVENT_STAND);
    }

    public override EVENT_RET OnEvent_ServMove()
    {
        return ChangeCurState(STATE_ID.STATE_PATHMOVE, EVENT_ID.EVENT_SERVMOVE);
    }
}
