/*
 * Carries two ints, where and index, after the command base; both methods use that order, and the
 * layout only matches while they agree.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 86.
/// </summary>
public class UEGSS2CUnlockInventorySlot : UEGSCmd
{
    public int where;
    public int index;

    public UEGSS2CUnlockInventorySlot() : base(86) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(where);
        os.marshal(index);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        where = os.unmarshal_int();
        index = os.unmarshal_int();
    }
}
