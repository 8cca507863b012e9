/*
 * Carries an int op_result and a ushort item_index; the index goes through the ushort marshal
 * overload on write and unmarshal_ushort on read, so its type must stay ushort on both sides.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 127.
/// </summary>
public class UEGSS2CPlayerReinforceResult : UEGSCmd
{
    public int op_result;
    public ushort item_index;

    public UEGSS2CPlayerReinforceResult() : base(127) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(op_result);
        os.marshal(item_index);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        op_result = os.unmarshal_int();
        item_index = os.unmarshal_ushort();
    }
}
