using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 9: the server put the host at pos in the instance inst_id.
/// </summary>
public class UEGSS2CNotifyHostPos : UEGSCmd
{
    public Vector3 pos;
    public int reason;
    public int inst_id;

    public UEGSS2CNotifyHostPos() : base(9) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(pos.x);
        os.marshal(pos.y);
        os.marshal(pos.z);
        os.marshal(reason);
        os.marshal(inst_id);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        reason = os.unmarshal_int();
        inst_id = os.unmarshal_int();
    }
}
