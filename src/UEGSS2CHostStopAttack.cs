using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 18. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CHostStopAttack : UEGSCmd
{
    public UEGSS2CHostStopAttack() : base(18) { }
}
