using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 293. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CBloodBuffBuy : UEGSCmd
{
    public UEGSS2CBloodBuffBuy() : base(293) { }
}
