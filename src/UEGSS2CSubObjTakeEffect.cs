/*
 * Carries command 49 as a single long idSubObj appended to the base header and read back with
 * unmarshal_long.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 49.
/// </summary>
public class UEGSS2CSubObjTakeEffect : UEGSCmd
{
    public long idSubObj;

    public UEGSS2CSubObjTakeEffect() : base(49) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(idSubObj);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        idSubObj = os.unmarshal_long();
    }
}
