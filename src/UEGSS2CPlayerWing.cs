/*
 * Carries two ints, tid and then wingID; since both share one type, swapping them in only one
 * method would still decode without error but put each value in the other field.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 248.
/// </summary>
public class UEGSS2CPlayerWing : UEGSCmd
{
    public int tid;
    public int wingID;

    public UEGSS2CPlayerWing() : base(248) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(tid);
        os.marshal(wingID);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        tid = os.unmarshal_int();
        wingID = os.unmarshal_int();
    }
}
