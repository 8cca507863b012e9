using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 15: the NPC idNPC was killed by idKiller.
/// </summary>
public class UEGSS2CNPCDied : UEGSCmd
{
    public long idNPC;
    public long idKiller;

    public UEGSS2CNPCDied() : base(15) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(idNPC);
        os.marshal(idKiller);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        idNPC = os.unmarshal_long();
        idKiller = os.unmarshal_long();
    }
}
