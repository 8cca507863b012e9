using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 284. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CExchangeLimitItemInfo : UEGSCmd
{
    public UEGSS2CExchangeLimitItemInfo() : base(284) { }
}
