/*
 * Sends game command 31, which names an item by pack_type, slot, tid and count, written in that
 * order with the widths byte, short, uint and int.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 31.
/// </summary>
public class UEGSC2SItemToMoney : UEGSCmd
{
    public byte pack_type;
    public short slot;
    public uint tid;
    public int count;

    public UEGSC2SItemToMoney() : base(31) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(pack_type);
        os.marshal(slot);
        os.marshal(tid);
        os.marshal(count);
        return os;
    }
}
