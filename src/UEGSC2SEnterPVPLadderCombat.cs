using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 114. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SEnterPVPLadderCombat : UEGSCmd
{
    public UEGSC2SEnterPVPLadderCombat() : base(114) { }
}
