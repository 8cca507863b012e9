using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 25: the matter mid was picked up by the player cid.
/// </summary>
public class UEGSS2CMatterPickup : UEGSCmd
{
    public long mid;
    public long cid;

    public UEGSS2CMatterPickup() : base(25) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(mid);
        os.marshal(cid);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        mid = os.unmarshal_long();
        cid = os.unmarshal_long();
    }
}
