/*
 * Carries two longs, leader and then member_id, then an int bind_pos; the layout matches
 * UEGSS2CPlyaerBindRideJoin.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 281.
/// </summary>
public class UEGSS2CPlyaerBindRideLeave : UEGSCmd
{
    public long leader;
    public long member_id;
    public int bind_pos;

    public UEGSS2CPlyaerBindRideLeave() : base(281) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(leader);
        os.marshal(member_id);
        os.marshal(bind_pos);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        // Since leader and member_id share a type, swapping them in one method alone would decode
        // without error but exchange the two ids.
        base.UnMarshal(os);
        leader = os.unmarshal_long();
        member_id = os.unmarshal_long();
        bind_pos = os.unmarshal_int();
    }
}
