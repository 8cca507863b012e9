using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 1. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SPlayerMove : UEGSCmd
{
    public UEGSC2SPlayerMove() : base(1) { }
}
