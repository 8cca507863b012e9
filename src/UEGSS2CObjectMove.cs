using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 10: the object id in the host's sight moves to dest, arriving in
/// time milliseconds.
/// </summary>
public class UEGSS2CObjectMove : UEGSCmd
{
    public long id;
    public Vector3 dest;
    public int time;

    public UEGSS2CObjectMove() : base(10) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(id);
        os.marshal(dest.x);
        os.marshal(dest.y);
        os.marshal(dest.z);
        os.marshal(time);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        id = os.unmarshal_long();
        dest = new Vector3(os.unmarshal_float(), os.unmarshal_float(), os.unmarshal_float());
        time = os.unmarshal_int();
    }
}
