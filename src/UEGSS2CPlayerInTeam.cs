/*
 * Carries id and state, both ints, after the base fields. Here id is an int, unlike the long
 * player ids used by the other commands.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 112.
/// </summary>
public class UEGSS2CPlayerInTeam : UEGSCmd
{
    public int id;
    public int state;

    public UEGSS2CPlayerInTeam() : base(112) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(id);
        os.marshal(state);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        id = os.unmarshal_int();
        state = os.unmarshal_int();
    }
}
