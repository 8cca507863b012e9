/*
 * Packs command 125 from a byte pack_type, a short slot and two ints, addon_index and count,
 * written in field order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 125.
/// </summary>
public class UEGSC2SRefineEquip : UEGSCmd
{
    public byte pack_type;
    public short slot;
    public int addon_index;
    public int count;

    public UEGSC2SRefineEquip() : base(125) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // The field order here is the wire order, so reordering these lines changes which value
        // lands in which position.
        os.marshal(pack_type);
        os.marshal(slot);
        os.marshal(addon_index);
        os.marshal(count);
        return os;
    }
}
