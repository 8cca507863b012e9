using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 28. Fields are marshalled in the order the handlers use them.
/// </summary>
public class UEGSS2CNPCInfo0 : UEGSCmd
{
    public long idNPC;

    public UEGSS2CNPCInfo0() : base(28) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(idNPC);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        idNPC = os.unmarshal_long();
    }
}
