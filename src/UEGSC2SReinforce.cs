/*
 * Packs command 26 with a ushort slot followed by an int equip_tid after the base data.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 26.
/// </summary>
public class UEGSC2SReinforce : UEGSCmd
{
    public ushort slot;
    public int equip_tid;

    public UEGSC2SReinforce() : base(26) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // slot is written before equip_tid; reordering these lines changes the layout that is
        // sent.
        os.marshal(slot);
        os.marshal(equip_tid);
        return os;
    }
}
