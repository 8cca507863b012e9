using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 268. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CMountEquipEmpowerResult : UEGSCmd
{
    public UEGSS2CMountEquipEmpowerResult() : base(268) { }
}
