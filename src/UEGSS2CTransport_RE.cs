using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 159. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CTransport_RE : UEGSCmd
{
    public UEGSS2CTransport_RE() : base(159) { }
}
