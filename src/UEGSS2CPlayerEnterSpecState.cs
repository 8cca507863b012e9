/*
 * Carries playerId as a long, then state and param as ints, after the base fields, and reads them
 * back in the same order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 205.
/// </summary>
public class UEGSS2CPlayerEnterSpecState : UEGSCmd
{
    public long playerId;
    public int state;
    public int param;

    public UEGSS2CPlayerEnterSpecState() : base(205) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(playerId);
        os.marshal(state);
        os.marshal(param);
        return os;
    }

    /// <summary>
    /// param is decoded as a plain int whatever `state` holds; this class does not interpret either
    /// value.
    /// </summary>
    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        playerId = os.unmarshal_long();
        state = os.unmarshal_int();
        param = os.unmarshal_int();
    }
}
