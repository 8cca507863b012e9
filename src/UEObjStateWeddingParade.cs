using System;

/// <summary>
/// A player riding in the wedding car's parade.
/// </summary>
public class UEObjStateWeddingParade : UEObjState
{
    public UEObjStateWeddingParade(UEObjFSM fsm) : base(fsm)
    {
        idState = STATE_ID.STATE_WEDDINGPARADE;
    }

    /// <summary>
    /// The parade is over: the player gets off the car.
    /// </summary>
    public void EndParade()
    {
        ChangeToStand(EVENT_ID.EVENT_STAND);
    }
}
