/*
 * Sends game command 107 carrying one int, mount_id, written after the base output.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 107.
/// </summary>
public class UEGSC2SMountUnlock : UEGSCmd
{
    public int mount_id;

    public UEGSC2SMountUnlock() : base(107) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(mount_id);
        return os;
    }
}
