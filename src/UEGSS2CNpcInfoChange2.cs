using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 64. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CNpcInfoChange2 : UEGSCmd
{
    public UEGSS2CNpcInfoChange2() : base(64) { }
}
