/*
 * Sends game command 117 with mount_id written as a uint, unlike the int mount ids of the other
 * mount commands.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 117.
/// </summary>
public class UEGSC2SMountTimeLimitActive : UEGSCmd
{
    public uint mount_id;

    public UEGSC2SMountTimeLimitActive() : base(117) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(mount_id);
        return os;
    }
}
