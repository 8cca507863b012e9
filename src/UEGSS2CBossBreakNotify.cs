using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 203. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CBossBreakNotify : UEGSCmd
{
    public UEGSS2CBossBreakNotify() : base(203) { }
}
