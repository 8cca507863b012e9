using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 217: a servant's stars after an activation or star upgrade.
/// </summary>
public class UEGSS2CServantUpgradeRe : UEGSCmd
{
    public uint servant_id;
    public int star_num;

    public UEGSS2CServantUpgradeRe() : base(217) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(servant_id);
        os.marshal(star_num);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        servant_id = os.unmarshal_uint();
        star_num = os.unmarshal_int();
    }
}
