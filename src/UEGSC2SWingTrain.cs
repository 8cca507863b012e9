/*
 * Packs command 119 with the uint wing_id followed by the bool use_item.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 119.
/// </summary>
public class UEGSC2SWingTrain : UEGSCmd
{
    public uint wing_id;
    public bool use_item;

    public UEGSC2SWingTrain() : base(119) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // wing_id precedes use_item; the values are placed by this order.
        os.marshal(wing_id);
        os.marshal(use_item);
        return os;
    }
}
