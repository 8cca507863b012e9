using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 225. Fields are marshalled in the order the handlers use them.
/// </summary>
public class UEGSS2CMountInfo : UEGSCmd
{
    public int switch_tid;

    public UEGSS2CMountInfo() : base(225) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(switch_tid);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        switch_tid = os.unmarshal_int();
    }
}
