/*
 * Sends game command 24: an int essence_id, then a counted list of uint material_tids.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 24.
/// </summary>
public class UEGSC2SComposeEquip : UEGSCmd
{
    public int essence_id;
    public uint[] material_tids;

    public UEGSC2SComposeEquip() : base(24) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(essence_id);
        // The count goes before the ids. For example, two tids write 2 and then each uint in array
        // order. A null array throws here.
        os.marshal(material_tids.Length);
        for (int i = 0; i < material_tids.Length; i++)
            os.marshal(material_tids[i]);
        return os;
    }
}
