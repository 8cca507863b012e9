/*
 * Builds game command 41, which has no fields, so Marshal hands back the base stream.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 41.
/// </summary>
public class UEGSC2SLeaveInstance : UEGSCmd
{

    public UEGSC2SLeaveInstance() : base(41) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        return os;
    }
}
