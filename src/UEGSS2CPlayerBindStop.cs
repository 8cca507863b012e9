using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 235. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CPlayerBindStop : UEGSCmd
{
    public UEGSS2CPlayerBindStop() : base(235) { }
}
