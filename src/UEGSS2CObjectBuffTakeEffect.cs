using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 51. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CObjectBuffTakeEffect : UEGSCmd
{
    public UEGSS2CObjectBuffTakeEffect() : base(51) { }
}
