/*
 * Carries command 171 as a single long, target, after the base class's part. UnMarshal fills
 * target by reading one long, matching the one value Marshal writes.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 171.
/// </summary>
public class UEGSS2CObjectIsInvalid : UEGSCmd
{
    public long target;

    public UEGSS2CObjectIsInvalid() : base(171) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(target);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        target = os.unmarshal_long();
    }
}
