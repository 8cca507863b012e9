using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 132: make the blood skill type skill_type the host's current
/// one (UEGSS2CBloodPerfusionInfo reports the current and the chosen type).
/// </summary>
public class UEGSC2SSwitchBloodSKill : UEGSCmd
{
    public int skill_type;

    public UEGSC2SSwitchBloodSKill() : base(132) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        os.marshal(skill_type);
        return os;
    }
}
