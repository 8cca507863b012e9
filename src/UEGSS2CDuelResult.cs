/*
 * Reports a duel outcome as two player ids with an int result between them. Because the result
 * sits in the middle, the layout is long, int, long, and both methods must keep that order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 197.
/// </summary>
public class UEGSS2CDuelResult : UEGSCmd
{
    public long player_id_1;
    public int result;
    public long player_id_2;

    public UEGSS2CDuelResult() : base(197) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(player_id_1);
        os.marshal(result);
        os.marshal(player_id_2);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        player_id_1 = os.unmarshal_long();
        result = os.unmarshal_int();
        player_id_2 = os.unmarshal_long();
    }
}
