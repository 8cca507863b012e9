/*
 * Carries the bSucceed flag first, then a wing id, the sub_level ints with a count in front, and
 * bless. Marshal takes the count from sub_level.Length, so sub_level must be non-null. When
 * reading, a count of 2 allocates two ints, reads them, and then takes the next int as bless.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 247.
/// </summary>
public class UEGSS2CWingUpgrade_Re : UEGSCmd
{
    public bool bSucceed;
    public int wingID;
    public int[] sub_level;
    public int bless;

    public UEGSS2CWingUpgrade_Re() : base(247) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(bSucceed);
        os.marshal(wingID);
        os.marshal(sub_level.Length);
        for (int i = 0; i < sub_level.Length; i++)
            os.marshal(sub_level[i]);
        os.marshal(bless);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        bSucceed = os.unmarshal_boolean();
        wingID = os.unmarshal_int();
        sub_level = new int[os.unmarshal_int()];
        for (int i = 0; i < sub_level.Length; i++)
            sub_level[i] = os.unmarshal_int();
        bless = os.unmarshal_int();
    }
}
