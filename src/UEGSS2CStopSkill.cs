/*
 * Carries command 44 as one long, who, written after the base header and read back with
 * unmarshal_long.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 44.
/// </summary>
public class UEGSS2CStopSkill : UEGSCmd
{
    public long who;

    public UEGSS2CStopSkill() : base(44) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(who);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        who = os.unmarshal_long();
    }
}
