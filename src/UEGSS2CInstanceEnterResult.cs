using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 103. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CInstanceEnterResult : UEGSCmd
{
    public UEGSS2CInstanceEnterResult() : base(103) { }
}
