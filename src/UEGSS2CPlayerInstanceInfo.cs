using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 107. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CPlayerInstanceInfo : UEGSCmd
{
    public UEGSS2CPlayerInstanceInfo() : base(107) { }
}
