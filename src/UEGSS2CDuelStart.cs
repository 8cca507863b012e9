/*
 * Carries one long player id. Marshal writes it after the base stream content, and UnMarshal reads
 * it from the same position.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 195.
/// </summary>
public class UEGSS2CDuelStart : UEGSCmd
{
    public long player_id;

    public UEGSS2CDuelStart() : base(195) { }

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
