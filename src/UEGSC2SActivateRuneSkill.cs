using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 52. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SActivateRuneSkill : UEGSCmd
{
    public UEGSC2SActivateRuneSkill() : base(52) { }
}
