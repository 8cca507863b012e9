/*
 * Builds game command 133 from pack_type, a byte, then pack_index, a ushort, written in that order
 * after what the base Marshal writes.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 133.
/// </summary>
public class UEGSC2SBindItem : UEGSCmd
{
    public byte pack_type;
    public ushort pack_index;

    public UEGSC2SBindItem() : base(133) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(pack_type);
        os.marshal(pack_index);
        return os;
    }
}
