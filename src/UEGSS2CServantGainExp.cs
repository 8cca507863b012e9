using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 213. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CServantGainExp : UEGSCmd
{
    public UEGSS2CServantGainExp() : base(213) { }
}
