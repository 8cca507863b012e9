/*
 * Sends game command 82 carrying one byte, level, which is appended after whatever base.Marshal
 * writes.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 82.
/// </summary>
public class UEGSC2SBuyVipGift : UEGSCmd
{
    public byte level;

    public UEGSC2SBuyVipGift() : base(82) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(level);
        return os;
    }
}
