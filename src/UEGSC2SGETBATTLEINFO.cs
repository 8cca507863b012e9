/*
 * Builds game command 131, which has no fields, so Marshal only returns the base stream.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 131.
/// </summary>
public class UEGSC2SGETBATTLEINFO : UEGSCmd
{

    public UEGSC2SGETBATTLEINFO() : base(131) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        return os;
    }
}
