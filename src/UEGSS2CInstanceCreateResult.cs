/*
 * Carries command 100's int result, long who and uint tid, read in the order they are written.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 100.
/// </summary>
public class UEGSS2CInstanceCreateResult : UEGSCmd
{
    public int result;
    public long who;
    public uint tid;

    public UEGSS2CInstanceCreateResult() : base(100) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(result);
        os.marshal(who);
        os.marshal(tid);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // The three reads have different widths, so swapping any two would also misread who and
        // tid.
        result = os.unmarshal_int();
        who = os.unmarshal_long();
        tid = os.unmarshal_uint();
    }
}
