using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 264. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CMountUnloadEquipResult : UEGSCmd
{
    public UEGSS2CMountUnloadEquipResult() : base(264) { }
}
