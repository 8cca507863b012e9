/*
 * Sends game command 109 carrying one int, mount_id, after the base output.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 109.
/// </summary>
public class UEGSC2SMountBreak : UEGSCmd
{
    public int mount_id;

    public UEGSC2SMountBreak() : base(109) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(mount_id);
        return os;
    }
}
