/*
 * Carries command 228 as four ints, tid, type, mountID and active, after whatever the base class
 * writes. UnMarshal reads them back in the order Marshal writes them, so the two methods must
 * change together.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 228.
/// </summary>
public class UEGSS2CMountRide : UEGSCmd
{
    public int tid;
    public int type;
    public int mountID;
    public int active;

    public UEGSS2CMountRide() : base(228) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(tid);
        os.marshal(type);
        os.marshal(mountID);
        os.marshal(active);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        tid = os.unmarshal_int();
        type = os.unmarshal_int();
        mountID = os.unmarshal_int();
        active = os.unmarshal_int();
    }
}
