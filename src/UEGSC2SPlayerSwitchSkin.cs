using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 68. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SPlayerSwitchSkin : UEGSCmd
{
    public UEGSC2SPlayerSwitchSkin() : base(68) { }
}
