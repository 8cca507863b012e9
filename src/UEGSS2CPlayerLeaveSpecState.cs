/*
 * Encodes a long playerId followed by an int state: Marshal appends both after base.Marshal's
 * stream and UnMarshal reads them in the same order after base.UnMarshal, so reordering one side
 * breaks the other.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 206.
/// </summary>
public class UEGSS2CPlayerLeaveSpecState : UEGSCmd
{
    public long playerId;
    public int state;

    public UEGSS2CPlayerLeaveSpecState() : base(206) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(playerId);
        os.marshal(state);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        playerId = os.unmarshal_long();
        state = os.unmarshal_int();
    }
}
