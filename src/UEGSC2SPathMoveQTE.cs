using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 36. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SPathMoveQTE : UEGSCmd
{
    public UEGSC2SPathMoveQTE() : base(36) { }
}
