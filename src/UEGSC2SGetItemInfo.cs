/*
 * Sends game command 20: a byte pack_type and then a short slot, written in that order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 20.
/// </summary>
public class UEGSC2SGetItemInfo : UEGSCmd
{
    public byte pack_type;
    public short slot;

    public UEGSC2SGetItemInfo() : base(20) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(pack_type);
        os.marshal(slot);
        return os;
    }
}
