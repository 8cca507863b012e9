/*
 * Sends game command 102 with servant_id, count and stone_tid, three ints written in that order
 * after the base output.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 102.
/// </summary>
public class UEGSC2SPlayerFeedServant : UEGSCmd
{
    public int servant_id;
    public int count;
    public int stone_tid;

    public UEGSC2SPlayerFeedServant() : base(102) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(servant_id);
        os.marshal(count);
        os.marshal(stone_tid);
        return os;
    }
}
