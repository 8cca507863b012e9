using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 145. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CLuckyDrawData : UEGSCmd
{
    public UEGSS2CLuckyDrawData() : base(145) { }
}
