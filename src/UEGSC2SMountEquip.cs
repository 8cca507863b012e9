using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 140: put the mount equipment at a normal pack index into a slot
/// of a mount.
/// </summary>
public class UEGSC2SMountEquip : UEGSCmd
{
    public int mount_id;
    public int slot;
    public short pack_index;

    public UEGSC2SMountEquip() : base(140) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(mount_id);
        os.marshal(slot);
        os.marshal(pack_index);
        return os;
    }
}
