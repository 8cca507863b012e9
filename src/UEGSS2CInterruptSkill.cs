using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 43. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CInterruptSkill : UEGSCmd
{
    public UEGSS2CInterruptSkill() : base(43) { }
}
