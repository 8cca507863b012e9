/*
 * Packs command 121 with two ints, wing_id then ride, in that order after the base data.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 121.
/// </summary>
public class UEGSC2SPlayerWing : UEGSCmd
{
    public int wing_id;
    public int ride;

    public UEGSC2SPlayerWing() : base(121) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // The values are placed by position, so swapping these two lines swaps their meaning on
        // the wire.
        os.marshal(wing_id);
        os.marshal(ride);
        return os;
    }
}
