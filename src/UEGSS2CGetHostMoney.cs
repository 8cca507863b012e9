/*
 * Carries two long values, amount and then capacity. Marshal appends them after the base content,
 * and UnMarshal reads them back in the same order with unmarshal_long.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 126.
/// </summary>
public class UEGSS2CGetHostMoney : UEGSCmd
{
    public long amount;
    public long capacity;

    public UEGSS2CGetHostMoney() : base(126) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(amount);
        os.marshal(capacity);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        amount = os.unmarshal_long();
        capacity = os.unmarshal_long();
    }
}
