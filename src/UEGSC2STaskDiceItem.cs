/*
 * Packs command 232 with an int tid, a byte pack_type and a ushort slot, in that order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 232.
/// </summary>
public class UEGSC2STaskDiceItem : UEGSCmd
{
    public int tid;
    public byte pack_type;
    public ushort slot;

    public UEGSC2STaskDiceItem() : base(232) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // The three values are written in field order, which is the wire order.
        os.marshal(tid);
        os.marshal(pack_type);
        os.marshal(slot);
        return os;
    }
}
