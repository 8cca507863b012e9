using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 14: the object id (a player, NPC or matter) left the world.
/// </summary>
public class UEGSS2CObjectLeaveWorld : UEGSCmd
{
    public long id;

    public UEGSS2CObjectLeaveWorld() : base(14) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(id);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        id = os.unmarshal_long();
    }
}
