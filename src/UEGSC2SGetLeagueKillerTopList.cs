using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 130. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGetLeagueKillerTopList : UEGSCmd
{
    public UEGSC2SGetLeagueKillerTopList() : base(130) { }
}
