/*
 * Carries a long player_id followed by a uint skin_id; skin_id is read with unmarshal_uint to
 * match its uint type, and both methods handle player_id first.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 209.
/// </summary>
public class UEGSS2CPlayerSwitchSkinRe : UEGSCmd
{
    public long player_id;
    public uint skin_id;

    public UEGSS2CPlayerSwitchSkinRe() : base(209) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(player_id);
        os.marshal(skin_id);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        player_id = os.unmarshal_long();
        skin_id = os.unmarshal_uint();
    }
}
