using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 153. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CInstanceEVATimeOut : UEGSCmd
{
    public UEGSS2CInstanceEVATimeOut() : base(153) { }
}
