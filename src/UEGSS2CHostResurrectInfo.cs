/*
 * Carries command 149's three ints, dead_count, resurrect_delay and instance_reborn_times, in a
 * fixed order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 149.
/// </summary>
public class UEGSS2CHostResurrectInfo : UEGSCmd
{
    public int dead_count;
    public int resurrect_delay;
    public int instance_reborn_times;

    public UEGSS2CHostResurrectInfo() : base(149) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(dead_count);
        os.marshal(resurrect_delay);
        os.marshal(instance_reborn_times);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        // The ints are read in exactly the order Marshal writes them; reordering either method
        // swaps values on the other side.
        dead_count = os.unmarshal_int();
        resurrect_delay = os.unmarshal_int();
        instance_reborn_times = os.unmarshal_int();
    }
}
