/*
 * Carries command 54 as two ints, idx then cdTime, appended to the base header and read back in
 * that order by UnMarshal.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 54.
/// </summary>
public class UEGSS2CSetCoolDown : UEGSCmd
{
    public int idx;
    public int cdTime;

    public UEGSS2CSetCoolDown() : base(54) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(idx);
        os.marshal(cdTime);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        idx = os.unmarshal_int();
        cdTime = os.unmarshal_int();
    }
}
