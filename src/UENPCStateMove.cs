/// <summary>
/// The moving state of an NPC (or another player) between the positions the server sends.
/// </summary>
public class UENPCStateMove : UEObjState
{
    public UENPCStateMove(UEObjFSM fsm) : base(fsm)
    {
        idState = STATE_ID.STATE_PATHMOVE;
    }

    // metres a second
    public float Speed { get; set; }
}
