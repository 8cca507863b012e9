/*
 * Carries four ints, reason, vital, times_today and delta, after the command base, written and
 * read in that fixed order; nothing in the stream names the fields, so both methods must change
 * together.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 222.
/// </summary>
public class UEGSS2CVitalInfo : UEGSCmd
{
    public int reason;
    public int vital;
    public int times_today;
    public int delta;

    public UEGSS2CVitalInfo() : base(222) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(reason);
        os.marshal(vital);
        os.marshal(times_today);
        os.marshal(delta);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        reason = os.unmarshal_int();
        vital = os.unmarshal_int();
        times_today = os.unmarshal_int();
        delta = os.unmarshal_int();
    }
}
