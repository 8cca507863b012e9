using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 105. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CInstanceAward : UEGSCmd
{
    public UEGSS2CInstanceAward() : base(105) { }
}
