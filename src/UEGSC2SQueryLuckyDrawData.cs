/*
 * Packs command 38 with no payload: the Marshal override returns the base stream unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 38.
/// </summary>
public class UEGSC2SQueryLuckyDrawData : UEGSCmd
{

    public UEGSC2SQueryLuckyDrawData() : base(38) { }

    public override OctetsStreamLE Marshal()
    {
        // Nothing is appended after the base data.
        OctetsStreamLE os = base.Marshal();
        return os;
    }
}
