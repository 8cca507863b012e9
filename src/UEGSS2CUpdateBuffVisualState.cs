using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 61. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CUpdateBuffVisualState : UEGSCmd
{
    public UEGSS2CUpdateBuffVisualState() : base(61) { }
}
