/*
 * Builds game command 59, which has no fields, so Marshal hands back the base stream as it is.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 59.
/// </summary>
public class UEGSC2SClearFatigue : UEGSCmd
{

    public UEGSC2SClearFatigue() : base(59) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        return os;
    }
}
