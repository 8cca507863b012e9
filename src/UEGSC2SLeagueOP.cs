using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 63. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SLeagueOP : UEGSCmd
{
    public UEGSC2SLeagueOP() : base(63) { }
}
