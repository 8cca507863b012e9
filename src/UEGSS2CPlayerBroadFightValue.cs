using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 130. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CPlayerBroadFightValue : UEGSCmd
{
    public UEGSS2CPlayerBroadFightValue() : base(130) { }
}
