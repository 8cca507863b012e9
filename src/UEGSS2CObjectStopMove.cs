using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 30: the object id in the host's sight stopped at pos.
/// </summary>
public class UEGSS2CObjectStopMove : UEGSCmd
{
    public long id;
    public Vector3 pos;

    public UEGSS2CObjectStopMove() : base(30) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(id);
        os.marshal(pos.x);
        os.marshal(pos.y);
        os.marshal(pos.z);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        id = os.unmarshal_long();
        pos = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
    }
}
