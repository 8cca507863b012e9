/*
 * Packs command 234: the int count, then slots as its length followed by each ushort.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 234.
/// </summary>
public class UEGSC2SServantEquipDecompose : UEGSCmd
{
    public int count;
    public ushort[] slots;

    public UEGSC2SServantEquipDecompose() : base(234) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // count is sent as set and is not derived from slots.Length; slots must not be null or
        // Length throws. For slots {3, 7} the stream gets count, 2, 3, 7.
        os.marshal(count);
        os.marshal(slots.Length);
        for (int i = 0; i < slots.Length; i++)
            os.marshal(slots[i]);
        return os;
    }
}
