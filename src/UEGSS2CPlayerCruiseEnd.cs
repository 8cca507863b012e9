using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 187. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CPlayerCruiseEnd : UEGSCmd
{
    public UEGSS2CPlayerCruiseEnd() : base(187) { }
}
