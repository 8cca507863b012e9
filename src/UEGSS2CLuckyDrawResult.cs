using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 146. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CLuckyDrawResult : UEGSCmd
{
    public UEGSS2CLuckyDrawResult() : base(146) { }
}
