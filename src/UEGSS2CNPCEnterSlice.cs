using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 6: an NPC came into the host's sight (the NPC record of
/// UEGSS2CNPCEnterWorld).
/// </summary>
public class UEGSS2CNPCEnterSlice : UEGSCmd
{
    public UEGSS2CNPCEnterWorld.INFO info;

    public UEGSS2CNPCEnterSlice() : base(6) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        info.Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        info = new UEGSS2CNPCEnterWorld.INFO();
        info.UnMarshal(os);
    }
}
