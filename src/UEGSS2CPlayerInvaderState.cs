/*
 * Carries a long who and a bool bState; Marshal appends them after the base output in that order
 * and UnMarshal reads them back in the same order, so the two must stay aligned.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 237.
/// </summary>
public class UEGSS2CPlayerInvaderState : UEGSCmd
{
    public long who;
    public bool bState;

    public UEGSS2CPlayerInvaderState() : base(237) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(who);
        os.marshal(bState);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        who = os.unmarshal_long();
        bState = os.unmarshal_boolean();
    }
}
