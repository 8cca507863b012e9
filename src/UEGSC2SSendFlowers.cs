/*
 * Packs command 126 with the long who and then the int count.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 126.
/// </summary>
public class UEGSC2SSendFlowers : UEGSCmd
{
    public long who;
    public int count;

    public UEGSC2SSendFlowers() : base(126) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // who is a long and is written before count, which is an int.
        os.marshal(who);
        os.marshal(count);
        return os;
    }
}
