/*
 * Carries command 122 as two ints, ret then branch, appended to the base header and read back in
 * that order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 122.
/// </summary>
public class UEGSS2CSwitchBranchRe : UEGSCmd
{
    public int ret;
    public int branch;

    public UEGSS2CSwitchBranchRe() : base(122) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(ret);
        os.marshal(branch);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        ret = os.unmarshal_int();
        branch = os.unmarshal_int();
    }
}
