using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 307: the host's own house (UEHomeLandMan.HostHouseInfo reads
/// it field by field; house_id 0: the host has no house).
/// </summary>
public class UEGSS2CHostHomeInfoSync : UEGSCmd
{
    public uint tid;
    public int world_id;
    public int house_id;
    public int maintainstate;
    public bool ishavemaid;

    public UEGSS2CHostHomeInfoSync() : base(307) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(tid);
        os.marshal(world_id);
        os.marshal(house_id);
        os.marshal(maintainstate);
        os.marshal(ishavemaid);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        tid = os.unmarshal_uint();
        world_id = os.unmarshal_int();
        house_id = os.unmarshal_int();
        maintainstate = os.unmarshal_int();
        ishavemaid = os.unmarshal_boolean();
    }
}
