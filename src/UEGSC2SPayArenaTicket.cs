using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 75. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SPayArenaTicket : UEGSCmd
{
    public UEGSC2SPayArenaTicket() : base(75) { }
}
