/*
 * Carries a single boolean flag. Marshal appends it after the base content, and UnMarshal reads it
 * back from the same position with unmarshal_boolean.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 152.
/// </summary>
public class UEGSS2CENABLE_FREE_PVP_MODE : UEGSCmd
{
    public bool isFreePvp;

    public UEGSS2CENABLE_FREE_PVP_MODE() : base(152) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(isFreePvp);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        isFreePvp = os.unmarshal_boolean();
    }
}
