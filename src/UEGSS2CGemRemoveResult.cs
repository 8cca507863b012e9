/*
 * Reports a gem removal outcome as four ints: result, index, slot and packSlot. Marshal and
 * UnMarshal use this same order. Because every field is an int, a mismatch between them would go
 * unnoticed.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 256.
/// </summary>
public class UEGSS2CGemRemoveResult : UEGSCmd
{
    public int result;
    public int index;
    public int slot;
    public int packSlot;

    public UEGSS2CGemRemoveResult() : base(256) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(result);
        os.marshal(index);
        os.marshal(slot);
        os.marshal(packSlot);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        result = os.unmarshal_int();
        index = os.unmarshal_int();
        slot = os.unmarshal_int();
        packSlot = os.unmarshal_int();
    }
}
