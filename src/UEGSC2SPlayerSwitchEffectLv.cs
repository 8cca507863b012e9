using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 70. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SPlayerSwitchEffectLv : UEGSCmd
{
    public UEGSC2SPlayerSwitchEffectLv() : base(70) { }
}
