/*
 * Carries new_reputation and then index, both ints; Marshal appends them after base.Marshal's
 * output and UnMarshal reads them in that order, so index follows the value on the wire.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 139.
/// </summary>
public class UEGSS2CPlayerReputationChange : UEGSCmd
{
    public int new_reputation;
    public int index;

    public UEGSS2CPlayerReputationChange() : base(139) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(new_reputation);
        os.marshal(index);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        new_reputation = os.unmarshal_int();
        index = os.unmarshal_int();
    }
}
