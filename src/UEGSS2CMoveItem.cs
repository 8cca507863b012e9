/*
 * Carries command 70 as three ints, src, dest and count, after the base class's part. UnMarshal
 * reads them in the order Marshal writes them, so swapping src and dest on one side only would
 * misread the move.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 70.
/// </summary>
public class UEGSS2CMoveItem : UEGSCmd
{
    public int src;
    public int dest;
    public int count;

    public UEGSS2CMoveItem() : base(70) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(src);
        os.marshal(dest);
        os.marshal(count);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        src = os.unmarshal_int();
        dest = os.unmarshal_int();
        count = os.unmarshal_int();
    }
}
