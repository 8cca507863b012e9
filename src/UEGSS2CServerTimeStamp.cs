using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 39. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CServerTimeStamp : UEGSCmd
{
    public UEGSS2CServerTimeStamp() : base(39) { }
}
