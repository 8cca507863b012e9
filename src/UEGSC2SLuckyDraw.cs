using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 39. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SLuckyDraw : UEGSCmd
{
    public UEGSC2SLuckyDraw() : base(39) { }
}
