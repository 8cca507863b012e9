using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 115. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SPlayerLeaveOfflineArena : UEGSCmd
{
    public UEGSC2SPlayerLeaveOfflineArena() : base(115) { }
}
