/*
 * Packs command 128 with no payload; the override returns the stream from base.Marshal() as it is.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 128.
/// </summary>
public class UEGSC2SResetPKValue : UEGSCmd
{

    public UEGSC2SResetPKValue() : base(128) { }

    public override OctetsStreamLE Marshal()
    {
        // No fields follow the base data.
        OctetsStreamLE os = base.Marshal();
        return os;
    }
}
