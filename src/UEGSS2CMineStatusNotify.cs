using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 94. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CMineStatusNotify : UEGSCmd
{
    public UEGSS2CMineStatusNotify() : base(94) { }
}
