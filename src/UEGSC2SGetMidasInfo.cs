/*
 * Builds game command 61, which has no fields, so Marshal returns the base stream unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 61.
/// </summary>
public class UEGSC2SGetMidasInfo : UEGSCmd
{

    public UEGSC2SGetMidasInfo() : base(61) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        return os;
    }
}
