/*
 * Sends game command 108 carrying one int, mount_id, written after the base output.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 108.
/// </summary>
public class UEGSC2SMountUpgrade : UEGSCmd
{
    public int mount_id;

    public UEGSC2SMountUpgrade() : base(108) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(mount_id);
        return os;
    }
}
