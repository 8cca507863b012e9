/*
 * Builds game command 62, which has no fields, so Marshal returns the base stream as is.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 62.
/// </summary>
public class UEGSC2SPlayerMidas : UEGSCmd
{

    public UEGSC2SPlayerMidas() : base(62) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        return os;
    }
}
