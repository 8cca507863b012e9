using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 217. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CServantUpgradeRe : UEGSCmd
{
    public UEGSS2CServantUpgradeRe() : base(217) { }
}
