/*
 * Packs command 16: the two pack bytes first, then the two slot shorts, so the values are grouped
 * by kind rather than by side.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 16.
/// </summary>
public class UEGSC2SSwapItem : UEGSCmd
{
    public byte src_pack;
    public byte dst_pack;
    public short src_slot;
    public short dst_slot;

    public UEGSC2SSwapItem() : base(16) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // The order is src_pack, dst_pack, src_slot, dst_slot; swapping lines would swap source
        // and destination in the sent data.
        os.marshal(src_pack);
        os.marshal(dst_pack);
        os.marshal(src_slot);
        os.marshal(dst_slot);
        return os;
    }
}
