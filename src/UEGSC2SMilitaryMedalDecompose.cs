/*
 * Sends game command 230 with a counted list of ushort slots: the int length first, then each slot
 * in array order; a null array throws.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 230.
/// </summary>
public class UEGSC2SMilitaryMedalDecompose : UEGSCmd
{
    public ushort[] slots;

    public UEGSC2SMilitaryMedalDecompose() : base(230) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(slots.Length);
        for (int i = 0; i < slots.Length; i++)
            os.marshal(slots[i]);
        return os;
    }
}
