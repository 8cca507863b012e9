/*
 * Packs command 122 with one uint, wing_id, after the base command data.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 122.
/// </summary>
public class UEGSC2SWingTimeLimitActive : UEGSCmd
{
    public uint wing_id;

    public UEGSC2SWingTimeLimitActive() : base(122) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // wing_id is a uint here, while UEGSC2SPlayerWing sends its wing_id as an int.
        os.marshal(wing_id);
        return os;
    }
}
