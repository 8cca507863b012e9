/*
 * Carries one long player id. Marshal appends it after the base stream content, and UnMarshal
 * reads it back right after the base fields.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 191.
/// </summary>
public class UEGSS2CDuelRecvRequest : UEGSCmd
{
    public long player_id;

    public UEGSS2CDuelRecvRequest() : base(191) { }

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
