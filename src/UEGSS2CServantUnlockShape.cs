/*
 * Carries command 218 as a single uint shape_tid written after the base header. UnMarshal reads it
 * with unmarshal_uint so the unsigned type matches.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 218: a servant shape unlocked.
/// </summary>
public class UEGSS2CServantUnlockShape : UEGSCmd
{
    public uint shape_tid;

    public UEGSS2CServantUnlockShape() : base(218) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(shape_tid);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        shape_tid = os.unmarshal_uint();
    }
}
