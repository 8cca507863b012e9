using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 15. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CNPCDied : UEGSCmd
{
    public UEGSS2CNPCDied() : base(15) { }
}
