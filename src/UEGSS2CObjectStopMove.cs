using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 30. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CObjectStopMove : UEGSCmd
{
    public UEGSS2CObjectStopMove() : base(30) { }
}
