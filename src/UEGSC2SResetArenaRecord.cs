/*
 * Packs command 76 with no payload; the override returns the stream from base.Marshal() as it is.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 76.
/// </summary>
public class UEGSC2SResetArenaRecord : UEGSCmd
{

    public UEGSC2SResetArenaRecord() : base(76) { }

    public override OctetsStreamLE Marshal()
    {
        // No fields follow the base data.
        OctetsStreamLE os = base.Marshal();
        return os;
    }
}
