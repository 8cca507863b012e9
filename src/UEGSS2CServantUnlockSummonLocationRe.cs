using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 215: the number of open summon slots after an unlock.
/// </summary>
public class UEGSS2CServantUnlockSummonLocationRe : UEGSCmd
{
    public int summon_location_num;

    public UEGSS2CServantUnlockSummonLocationRe() : base(215) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(summon_location_num);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        summon_location_num = os.unmarshal_int();
    }
}
