using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 10. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CObjectMove : UEGSCmd
{
    public UEGSS2CObjectMove() : base(10) { }
}
