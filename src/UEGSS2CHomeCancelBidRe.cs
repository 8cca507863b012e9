/*
 * Reports a cancel-bid outcome as three ints: result, world_id and house_id. Marshal appends them
 * after the base content, and UnMarshal reads them back in that order.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 306.
/// </summary>
public class UEGSS2CHomeCancelBidRe : UEGSCmd
{
    public int result;
    public int world_id;
    public int house_id;

    public UEGSS2CHomeCancelBidRe() : base(306) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(result);
        os.marshal(world_id);
        os.marshal(house_id);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        result = os.unmarshal_int();
        world_id = os.unmarshal_int();
        house_id = os.unmarshal_int();
    }
}
