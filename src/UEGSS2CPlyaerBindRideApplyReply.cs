/*
 * Carries an int param followed by a long who, the int first; UEGSS2CPlyaerBindRideInviteReply
 * uses the same layout under the code passed to its own base constructor.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 279.
/// </summary>
public class UEGSS2CPlyaerBindRideApplyReply : UEGSCmd
{
    public int param;
    public long who;

    public UEGSS2CPlyaerBindRideApplyReply() : base(279) { }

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
