/*
 * Sends game command 30 with a count of player_ids followed by each long id; an empty array sends
 * only the count 0, and a null one throws.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 30.
/// </summary>
public class UEGSC2SGetElsePlayerEquip : UEGSCmd
{
    public long[] player_ids;

    public UEGSC2SGetElsePlayerEquip() : base(30) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(player_ids.Length);
        for (int i = 0; i < player_ids.Length; i++)
            os.marshal(player_ids[i]);
        return os;
    }
}
