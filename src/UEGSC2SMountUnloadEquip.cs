/*
 * Sends game command 141: mount_id and then slot, both ints, written in that order after the base
 * output.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 141.
/// </summary>
public class UEGSC2SMountUnloadEquip : UEGSCmd
{
    public int mount_id;
    public int slot;

    public UEGSC2SMountUnloadEquip() : base(141) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(mount_id);
        os.marshal(slot);
        return os;
    }
}
