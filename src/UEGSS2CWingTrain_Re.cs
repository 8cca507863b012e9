/*
 * Carries a wing id, the sub_level ints with an int count in front, and an item index. Marshal
 * takes the count from sub_level.Length, so sub_level must be non-null. UnMarshal sizes the array
 * from that count and reads exactly that many ints before item_index.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 246.
/// </summary>
public class UEGSS2CWingTrain_Re : UEGSCmd
{
    public int wingID;
    public int[] sub_level;
    public int item_index;

    public UEGSS2CWingTrain_Re() : base(246) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(wingID);
        os.marshal(sub_level.Length);
        for (int i = 0; i < sub_level.Length; i++)
            os.marshal(sub_level[i]);
        os.marshal(item_index);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        wingID = os.unmarshal_int();
        sub_level = new int[os.unmarshal_int()];
        for (int i = 0; i < sub_level.Length; i++)
            sub_level[i] = os.unmarshal_int();
        item_index = os.unmarshal_int();
    }
}
