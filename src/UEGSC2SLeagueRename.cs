using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 970. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SLeagueRename : UEGSCmd
{
    public UEGSC2SLeagueRename() : base(970) { }
}
