/*
 * Packs command 105 with no payload; the override returns the stream from base.Marshal() as it is.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 105.
/// </summary>
public class UEGSC2SSummonLocationUnlock : UEGSCmd
{

    public UEGSC2SSummonLocationUnlock() : base(105) { }

    public override OctetsStreamLE Marshal()
    {
        // No fields follow the base data.
        OctetsStreamLE os = base.Marshal();
        return os;
    }
}
