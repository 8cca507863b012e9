/*
 * Builds game command 66, which adds no fields of its own, so Marshal returns the base stream
 * unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 66.
/// </summary>
public class UEGSC2SBindPlayerCancel : UEGSCmd
{

    public UEGSC2SBindPlayerCancel() : base(66) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        return os;
    }
}
