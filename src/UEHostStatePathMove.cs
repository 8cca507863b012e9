/// <summary>
/// The server moves the host along a path of the scene (a path template and its segment); the
/// host stays in this state until the server ends the segment.
/// </summary>
public class UEHostStatePathMove : UEHostState
{
    public UEHostStatePathMove(UEHostFSM fsm)
        : base(fsm)
    {
        idState = STATE_ID.STATE_PATHMOVE;
    }

    public int PathTid { get; set; }
    public int PathSegment { get; set; }
    // milliseconds of the segment already gone, as the server corrected them
    public int TimeAcc { get; set; }

    public override EVENT_RET OnEvent_ServMove()
    {
        return EVENT_RET.PROCESSED;
    }

    public void ForceEndPathMove()
    {
        ChangeToStand(EVENT_ID.EVENT_STAND);
    }
}
