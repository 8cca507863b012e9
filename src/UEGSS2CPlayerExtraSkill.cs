using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 52. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CPlayerExtraSkill : UEGSCmd
{
    public UEGSS2CPlayerExtraSkill() : base(52) { }
}
