using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 67. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SPlayerUnlockSkin : UEGSCmd
{
    public UEGSC2SPlayerUnlockSkin() : base(67) { }
}
