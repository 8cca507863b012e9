/*
 * Carries command 78 as a single int, amount, after the base class's part. Marshal writes exactly
 * that value and UnMarshal reads it back.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 78.
/// </summary>
public class UEGSS2CPickupMoney : UEGSCmd
{
    public int amount;

    public UEGSS2CPickupMoney() : base(78) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(amount);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        amount = os.unmarshal_int();
    }
}
