using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 216. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CServantSummonRe : UEGSCmd
{
    public UEGSS2CServantSummonRe() : base(216) { }
}
