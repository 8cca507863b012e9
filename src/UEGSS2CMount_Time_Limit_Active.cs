using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 244. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CMount_Time_Limit_Active : UEGSCmd
{
    public UEGSS2CMount_Time_Limit_Active() : base(244) { }
}
