using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 103. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SPlayerUnlockServantShape : UEGSCmd
{
    public UEGSC2SPlayerUnlockServantShape() : base(103) { }
}
