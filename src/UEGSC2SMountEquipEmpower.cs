using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 142: the normal pack slots of the mount equipment turned into
/// power, a slot once a piece.
/// </summary>
public class UEGSC2SMountEquipEmpower : UEGSCmd
{
    public ushort[] slots;

    public UEGSC2SMountEquipEmpower() : base(142) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(slots.Length);
        for (int i = 0; i < slots.Length; i++)
            os.marshal(slots[i]);
        return os;
    }
}
