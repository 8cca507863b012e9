using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 214. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CServantPayback : UEGSCmd
{
    public UEGSS2CServantPayback() : base(214) { }
}
