/*
 * Carries command 71 as five ints written after the base header, in the order location1,
 * location2, index1, index2, effectLvl.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 71.
/// </summary>
public class UEGSS2CSwapItem : UEGSCmd
{
    public int location1;
    public int location2;
    public int index1;
    public int index2;
    public int effectLvl;

    public UEGSS2CSwapItem() : base(71) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(location1);
        os.marshal(location2);
        os.marshal(index1);
        os.marshal(index2);
        os.marshal(effectLvl);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // UnMarshal reads the fields in that same order. The wire holds both locations before both
        // indices, not each location beside its index.
        location1 = os.unmarshal_int();
        location2 = os.unmarshal_int();
        index1 = os.unmarshal_int();
        index2 = os.unmarshal_int();
        effectLvl = os.unmarshal_int();
    }
}
