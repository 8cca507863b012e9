using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 3. Fields are marshalled in the order the handlers use them.
/// </summary>
public class UEGSS2CSelfInfo : UEGSCmd
{
    public long cid;

    public UEGSS2CSelfInfo() : base(3) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(cid);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        cid = os.unmarshal_long();
    }
}
