using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 14. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CObjectLeaveWorld : UEGSCmd
{
    public UEGSS2CObjectLeaveWorld() : base(14) { }
}
