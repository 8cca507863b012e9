using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 210. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CPlayerChangeServantShape : UEGSCmd
{
    public UEGSS2CPlayerChangeServantShape() : base(210) { }
}
