using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 307. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CHostHomeInfoSync : UEGSCmd
{
    public UEGSS2CHostHomeInfoSync() : base(307) { }
}
