using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 269. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CMountEquipUpgradeResult : UEGSCmd
{
    public UEGSS2CMountEquipUpgradeResult() : base(269) { }
}
