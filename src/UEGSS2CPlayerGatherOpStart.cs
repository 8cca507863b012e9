/*
 * Carries mid and pid as longs and use_time_in_sec as an int, written and read in that order after
 * the base fields.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 91.
/// </summary>
public class UEGSS2CPlayerGatherOpStart : UEGSCmd
{
    public long mid;
    public long pid;
    public int use_time_in_sec;

    public UEGSS2CPlayerGatherOpStart() : base(91) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(mid);
        os.marshal(pid);
        os.marshal(use_time_in_sec);
        return os;
    }

    /// <summary>
    /// mid comes before pid. The end and stop commands, 93 and 92, carry pid alone without mid.
    /// </summary>
    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        mid = os.unmarshal_long();
        pid = os.unmarshal_long();
        use_time_in_sec = os.unmarshal_int();
    }
}
