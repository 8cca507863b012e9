/// <summary>
/// An object other than the host stands (or walks as the server moves it): the state it enters the
/// world in and comes back to when revived.
/// </summary>
public class UEObjStateStand : UEObjState
{
    public UEObjStateStand(UEObjFSM fsm) : base(fsm)
    {
        idState = STATE_ID.STATE_STAND;
    }

    public override EVENT_RET OnEvent_Stand()
    {
        return EVENT_RET.PROCESSED;
    }
}
