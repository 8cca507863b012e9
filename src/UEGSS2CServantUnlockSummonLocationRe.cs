using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 215. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CServantUnlockSummonLocationRe : UEGSCmd
{
    public UEGSS2CServantUnlockSummonLocationRe() : base(215) { }
}
