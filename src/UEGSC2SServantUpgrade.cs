using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 106: activates a servant or raises its stars.
/// </summary>
public class UEGSC2SServantUpgrade : UEGSCmd
{
    public uint servant_id;

    public UEGSC2SServantUpgrade() : base(106) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(servant_id);
        return os;
    }
}
