using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 102. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CInstanceCreateNotify : UEGSCmd
{
    public UEGSS2CInstanceCreateNotify() : base(102) { }
}
