using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 50. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CObjectBuffNotify : UEGSCmd
{
    public UEGSS2CObjectBuffNotify() : base(50) { }
}
