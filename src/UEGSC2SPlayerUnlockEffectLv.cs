using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 69. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SPlayerUnlockEffectLv : UEGSCmd
{
    public UEGSC2SPlayerUnlockEffectLv() : base(69) { }
}
