/*
 * Announces a duel event between two players. It writes both long player ids and then an int type
 * after the base stream content, and reads them back in that order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 198.
/// </summary>
public class UEGSS2CDuelBroadcastInfo : UEGSCmd
{
    public long player_id_1;
    public long player_id_2;
    /// <summary>
    /// Stored as a raw int. Casting it to STATE does not check the range, so values outside 0 to 3
    /// pass through unchanged.
    /// </summary>
    public int type;

    public UEGSS2CDuelBroadcastInfo() : base(198) { }

    // The broadcast types, in the order the handler tests them.
    public enum STATE
    {
        REQUEST = 0,
        REPLY_RECV = 1,
        REPLY_REJECT = 2,
        REPLY_TIMEOUT = 3,
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(player_id_1);
        os.marshal(player_id_2);
        os.marshal(type);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        player_id_1 = os.unmarshal_long();
        player_id_2 = os.unmarshal_long();
        type = os.unmarshal_int();
    }
}
