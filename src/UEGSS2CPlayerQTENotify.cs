using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 204. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CPlayerQTENotify : UEGSCmd
{
    public UEGSS2CPlayerQTENotify() : base(204) { }
}
