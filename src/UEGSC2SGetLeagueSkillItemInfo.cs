using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 145. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGetLeagueSkillItemInfo : UEGSCmd
{
    public UEGSC2SGetLeagueSkillItemInfo() : base(145) { }
}
