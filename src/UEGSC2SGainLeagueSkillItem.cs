using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 144. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGainLeagueSkillItem : UEGSCmd
{
    public UEGSC2SGainLeagueSkillItem() : base(144) { }
}
