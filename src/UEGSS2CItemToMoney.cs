/*
 * Carries command 157's int money, uint tid and int count, read in the order they are written.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 157.
/// </summary>
public class UEGSS2CItemToMoney : UEGSCmd
{
    public int money;
    public uint tid;
    public int count;

    public UEGSS2CItemToMoney() : base(157) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(money);
        os.marshal(tid);
        os.marshal(count);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // money comes before tid on the wire, so reading tid first would swap the signed and
        // unsigned values.
        money = os.unmarshal_int();
        tid = os.unmarshal_uint();
        count = os.unmarshal_int();
    }
}
