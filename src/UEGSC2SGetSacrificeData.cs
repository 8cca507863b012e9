/*
 * Builds game command 85 with no fields of its own; Marshal returns only the base stream.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 85.
/// </summary>
public class UEGSC2SGetSacrificeData : UEGSCmd
{

    public UEGSC2SGetSacrificeData() : base(85) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        return os;
    }
}
