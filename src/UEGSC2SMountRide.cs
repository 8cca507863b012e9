using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 110: ride a mount (type 1), get off it (type 0) or call it as
/// the active mount (type 2), with the mount's id.
/// </summary>
public class UEGSC2SMountRide : UEGSCmd
{
    public int type;
    public int mount_id;

    public UEGSC2SMountRide() : base(110) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(type);
        os.marshal(mount_id);
        return os;
    }
}
