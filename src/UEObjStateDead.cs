/// <summary>
/// An object other than the host lies dead until it is revived or leaves.
/// </summary>
public class UEObjStateDead : UEObjState
{
    public UEObjStateDead(UEObjFSM fsm) : base(fsm)
    {
        idState = STATE_ID.STATE_DEAD;
    }

    public override EVENT_RET OnEvent_Dead()
    {
        return EVENT_RET.PROCESSED;
    }
}
