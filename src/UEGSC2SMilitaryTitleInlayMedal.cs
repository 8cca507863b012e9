/*
 * Sends game command 227 with three ints: medal_index, then military_slot, then medal_slot.
 * Command 228 writes the same two slots in the same order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 227.
/// </summary>
public class UEGSC2SMilitaryTitleInlayMedal : UEGSCmd
{
    public int medal_index;
    public int military_slot;
    public int medal_slot;

    public UEGSC2SMilitaryTitleInlayMedal() : base(227) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(medal_index);
        os.marshal(military_slot);
        os.marshal(medal_slot);
        return os;
    }
}
