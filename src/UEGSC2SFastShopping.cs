/*
 * Sends game command 71: item_id and then count, both ints, written in that order after the base
 * output.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 71.
/// </summary>
public class UEGSC2SFastShopping : UEGSCmd
{
    public int item_id;
    public int count;

    public UEGSC2SFastShopping() : base(71) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(item_id);
        os.marshal(count);
        return os;
    }
}
