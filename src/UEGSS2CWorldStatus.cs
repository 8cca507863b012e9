using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 1. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CWorldStatus : UEGSCmd
{
    public UEGSS2CWorldStatus() : base(1) { }
}
