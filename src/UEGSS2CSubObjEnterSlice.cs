/*
 * Carries command 56 as one int field, info, written after the base header and read back with
 * unmarshal_int.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 56.
/// </summary>
public class UEGSS2CSubObjEnterSlice : UEGSCmd
{
    public int info;

    public UEGSS2CSubObjEnterSlice() : base(56) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(info);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        info = os.unmarshal_int();
    }
}
