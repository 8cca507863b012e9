using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 34. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SPathMoveSegEnd : UEGSCmd
{
    public UEGSC2SPathMoveSegEnd() : base(34) { }
}
