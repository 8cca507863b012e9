using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 182. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CLeagueBossActivityInfo : UEGSCmd
{
    public UEGSS2CLeagueBossActivityInfo() : base(182) { }
}
