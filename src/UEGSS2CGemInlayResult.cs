/*
 * Reports a gem inlay outcome as four ints: result, index, gem_Index and slot. All four have the
 * same width, so changing the order on only one side would decode without error but mix up the
 * values.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 255.
/// </summary>
public class UEGSS2CGemInlayResult : UEGSCmd
{
    public int result;
    public int index;
    public int gem_Index;
    public int slot;

    public UEGSS2CGemInlayResult() : base(255) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(result);
        os.marshal(index);
        os.marshal(gem_Index);
        os.marshal(slot);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        result = os.unmarshal_int();
        index = os.unmarshal_int();
        gem_Index = os.unmarshal_int();
        slot = os.unmarshal_int();
    }
}
