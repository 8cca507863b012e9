using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 164. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CLeagueFreeWarResult : UEGSCmd
{
    public UEGSS2CLeagueFreeWarResult() : base(164) { }
}
