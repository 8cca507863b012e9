/*
 * Packs command 118, whose only payload is the uint wing_id.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 118.
/// </summary>
public class UEGSC2SWingUnlock : UEGSCmd
{
    public uint wing_id;

    public UEGSC2SWingUnlock() : base(118) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // Commands 120 and 122 use the same single-uint layout.
        os.marshal(wing_id);
        return os;
    }
}
