using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 177. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CLeagueKillerTopList : UEGSCmd
{
    public UEGSS2CLeagueKillerTopList() : base(177) { }
}
