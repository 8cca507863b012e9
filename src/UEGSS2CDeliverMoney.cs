/*
 * Carries an int amount, a long current-money total and an int reason. The long sits between the
 * two ints, so Marshal and UnMarshal must keep this exact order of int, long, int.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 118.
/// </summary>
public class UEGSS2CDeliverMoney : UEGSCmd
{
    public int amount;
    public long curMoney;
    public int reason;

    public UEGSS2CDeliverMoney() : base(118) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(amount);
        os.marshal(curMoney);
        os.marshal(reason);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        amount = os.unmarshal_int();
        curMoney = os.unmarshal_long();
        reason = os.unmarshal_int();
    }
}
