using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 263. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CMountEquipResult : UEGSCmd
{
    public UEGSS2CMountEquipResult() : base(263) { }
}
