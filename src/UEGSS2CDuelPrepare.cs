/*
 * Carries a player id and a delay. Marshal writes the long id before the int delay, and UnMarshal
 * must read them in that same order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 193.
/// </summary>
public class UEGSS2CDuelPrepare : UEGSCmd
{
    public long player_id;
    public int delay;

    public UEGSS2CDuelPrepare() : base(193) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(player_id);
        os.marshal(delay);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        player_id = os.unmarshal_long();
        delay = os.unmarshal_int();
    }
}
