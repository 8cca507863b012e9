using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 9.
/// </summary>
public class UEGSS2CNotifyHostPos : UEGSCmd
{
    public int reason;
    public int inst_id;

    public UEGSS2CNotifyHostPos() : base(9) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(reason);
        os.marshal(inst_id);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        reason = os.unmarshal_int();
        inst_id = os.unmarshal_int();
    }
}
