using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 235. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGeneralGrowthOp : UEGSCmd
{
    public UEGSC2SGeneralGrowthOp() : base(235) { }
}
