/*
 * Sends game command 135 carrying one long, who, after the base output.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 135.
/// </summary>
public class UEGSC2SEngaged : UEGSCmd
{
    public long who;

    public UEGSC2SEngaged() : base(135) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(who);
        return os;
    }
}
