using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 268: the host's mount equipment power after empowering (decomposing
/// equipment into power).
/// </summary>
public class UEGSS2CMountEquipEmpowerResult : UEGSCmd
{
    public int power;

    public UEGSS2CMountEquipEmpowerResult() : base(268) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(power);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        power = os.unmarshal_int();
    }
}
