/*
 * Builds game command 139 with no fields of its own; Marshal returns the base stream as is.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 139.
/// </summary>
public class UEGSC2SGOTOCouple : UEGSCmd
{

    public UEGSC2SGOTOCouple() : base(139) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        return os;
    }
}
