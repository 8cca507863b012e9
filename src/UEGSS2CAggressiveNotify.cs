using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 19. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CAggressiveNotify : UEGSCmd
{
    public UEGSS2CAggressiveNotify() : base(19) { }
}
