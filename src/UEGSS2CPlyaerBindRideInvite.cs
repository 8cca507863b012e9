/*
 * Carries a single long, who, appended after base.Marshal's output and read back right after
 * base.UnMarshal; the layout matches UEGSS2CPlyaerBindRideApply.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 275.
/// </summary>
public class UEGSS2CPlyaerBindRideInvite : UEGSCmd
{
    public long who;

    public UEGSS2CPlyaerBindRideInvite() : base(275) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(who);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        who = os.unmarshal_long();
    }
}
