/*
 * Sends game command 89 carrying one long, who, after the base output.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 89.
/// </summary>
public class UEGSC2SDuelRequest : UEGSCmd
{
    public long who;

    public UEGSC2SDuelRequest() : base(89) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(who);
        return os;
    }
}
