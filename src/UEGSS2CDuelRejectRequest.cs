/*
 * Carries a single long player id. Its layout matches the other single-id duel classes, which
 * differ only in the code passed to the base constructor.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 192.
/// </summary>
public class UEGSS2CDuelRejectRequest : UEGSCmd
{
    public long player_id;

    public UEGSS2CDuelRejectRequest() : base(192) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(player_id);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        player_id = os.unmarshal_long();
    }
}
