/*
 * Carries a single long pid after the base command fields. The body is the same as command 92;
 * only the command code tells them apart.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 93.
/// </summary>
public class UEGSS2CPlayerGatherEnd : UEGSCmd
{
    public long pid;

    public UEGSS2CPlayerGatherEnd() : base(93) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(pid);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        pid = os.unmarshal_long();
    }
}
