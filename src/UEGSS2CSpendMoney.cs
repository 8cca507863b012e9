/*
 * Carries command 84 as a single int cost appended to the base header and read back with
 * unmarshal_int in UnMarshal.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 84.
/// </summary>
public class UEGSS2CSpendMoney : UEGSCmd
{
    public int cost;

    public UEGSS2CSpendMoney() : base(84) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(cost);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        cost = os.unmarshal_int();
    }
}
