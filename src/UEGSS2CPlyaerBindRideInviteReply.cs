/*
 * Carries an int param followed by a long who, the int first; both methods keep this order after
 * the base step, matching UEGSS2CPlyaerBindRideApplyReply.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 276.
/// </summary>
public class UEGSS2CPlyaerBindRideInviteReply : UEGSCmd
{
    public int param;
    public long who;

    public UEGSS2CPlyaerBindRideInviteReply() : base(276) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(param);
        os.marshal(who);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        param = os.unmarshal_int();
        who = os.unmarshal_long();
    }
}
