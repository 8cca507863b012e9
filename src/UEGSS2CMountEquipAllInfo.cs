using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 265. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CMountEquipAllInfo : UEGSCmd
{
    public UEGSS2CMountEquipAllInfo() : base(265) { }
}
