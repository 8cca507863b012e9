using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 112. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SQueryPvpLadderData : UEGSCmd
{
    public UEGSC2SQueryPvpLadderData() : base(112) { }
}
