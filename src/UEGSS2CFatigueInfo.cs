/*
 * Carries two ints, fatigue and then clear_times. Marshal appends them after the base content and
 * UnMarshal reads them in the same order. Swapping the order on only one side would silently swap
 * their values.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 161.
/// </summary>
public class UEGSS2CFatigueInfo : UEGSCmd
{
    public int fatigue;
    public int clear_times;

    public UEGSS2CFatigueInfo() : base(161) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(fatigue);
        os.marshal(clear_times);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        fatigue = os.unmarshal_int();
        clear_times = os.unmarshal_int();
    }
}
