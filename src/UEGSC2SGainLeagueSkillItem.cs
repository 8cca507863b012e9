/*
 * Builds game command 144, a fieldless command whose Marshal just passes the base stream on.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 144.
/// </summary>
public class UEGSC2SGainLeagueSkillItem : UEGSCmd
{

    public UEGSC2SGainLeagueSkillItem() : base(144) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        return os;
    }
}
