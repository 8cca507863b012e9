using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 212. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CServantInfoChange : UEGSCmd
{
    public UEGSS2CServantInfoChange() : base(212) { }
}
