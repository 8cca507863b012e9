/*
 * Carries one amount. Unlike the command 124 class, the amount here is a long, read with
 * unmarshal_long after the base fields.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 125.
/// </summary>
public class UEGSS2CHostCash : UEGSCmd
{
    public long amount;

    public UEGSS2CHostCash() : base(125) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(amount);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        amount = os.unmarshal_long();
    }
}
