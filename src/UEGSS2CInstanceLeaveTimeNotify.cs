/*
 * Carries command 104's two ints, countdown_time then reason.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 104.
/// </summary>
public class UEGSS2CInstanceLeaveTimeNotify : UEGSCmd
{
    public int countdown_time;
    public int reason;

    public UEGSS2CInstanceLeaveTimeNotify() : base(104) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(countdown_time);
        os.marshal(reason);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // The reads follow the write order; swapping them would put the reason into
        // countdown_time.
        countdown_time = os.unmarshal_int();
        reason = os.unmarshal_int();
    }
}
