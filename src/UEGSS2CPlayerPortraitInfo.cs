using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 239. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CPlayerPortraitInfo : UEGSCmd
{
    public UEGSS2CPlayerPortraitInfo() : base(239) { }
}
