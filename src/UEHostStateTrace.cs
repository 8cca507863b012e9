/// <summary>
/// The host walks by itself to the object of its after-move instruction (an NPC to talk to, a
/// monster to hit, a mine) until it is in reach, then ends its move (UEHostPlayer.EndAutoMove).
/// The host stands when the object is gone.
/// </summary>
public class UEHostStateTrace : UEHostStateWalk
{
    public UEHostStateTrace(UEHostFSM fsm)
        : base(fsm)
    {
        idState = STATE_ID.STATE_TRACE;
    }

    /// <summary>
    /// A new object to trace: the walk goes on toward it.
    /// </summary>
    public override EVENT_RET OnEvent_Trace()
    {
        return EVENT_RET.PROCESSED;
    }

    public override bool Tick(uint deltime)
    {
        if (!base.Tick(deltime))
            return false;

        UEHostInstr instr = mHostFSM.AfterMoveInstr;
        UEObject target = instr != null ? UEGlobal.GetObject(instr.idTarget) : null;
        if (target == null)
        {
            mHostFSM.AfterMoveInstr = null;
            ChangeToStand(EVENT_ID.EVENT_STAND);
            return false;
        }
        if (instr.CanTouchTarget(true) || mHostPlayer.WalkToward(target.GetServerPos(), deltime))
        {
            mHostPlayer.EndAutoMove(deltime);
        }
        return true;
    }
}
