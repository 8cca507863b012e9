/*
 * Sends game command 228 with military_slot and then medal_slot, the same slot pair that command
 * 227 writes after its medal_index.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 228.
/// </summary>
public class UEGSC2SMilitaryTitleUnlayMedal : UEGSCmd
{
    public int military_slot;
    public int medal_slot;

    public UEGSC2SMilitaryTitleUnlayMedal() : base(228) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(military_slot);
        os.marshal(medal_slot);
        return os;
    }
}
