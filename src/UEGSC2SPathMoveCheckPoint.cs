using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 35. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SPathMoveCheckPoint : UEGSCmd
{
    public UEGSC2SPathMoveCheckPoint() : base(35) { }
}
