using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 101. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CInstanceCreateAsk : UEGSCmd
{
    public UEGSS2CInstanceCreateAsk() : base(101) { }
}
