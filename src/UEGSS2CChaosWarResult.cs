/*
 * Reports a role id plus four integers. Marshal writes the long role id first and then the four
 * ints in declaration order, and UnMarshal reads them in the same order. Reordering either side
 * puts every later field out of step.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 181.
/// </summary>
public class UEGSS2CChaosWarResult : UEGSCmd
{
    public long roleid;
    public int item_num1;
    public int item_num2;
    public int item_remain_num1;
    public int rank;

    public UEGSS2CChaosWarResult() : base(181) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(roleid);
        os.marshal(item_num1);
        os.marshal(item_num2);
        os.marshal(item_remain_num1);
        os.marshal(rank);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        roleid = os.unmarshal_long();
        item_num1 = os.unmarshal_int();
        item_num2 = os.unmarshal_int();
        item_remain_num1 = os.unmarshal_int();
        rank = os.unmarshal_int();
    }
}
