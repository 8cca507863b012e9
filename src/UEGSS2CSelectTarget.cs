/*
 * Carries one long, idTarget, appended to the stream base.Marshal returns and read back right
 * after base.UnMarshal.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 36.
/// </summary>
public class UEGSS2CSelectTarget : UEGSCmd
{
    public long idTarget;

    public UEGSS2CSelectTarget() : base(36) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(idTarget);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        idTarget = os.unmarshal_long();
    }
}
