using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 129. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SActiveServantSkill : UEGSCmd
{
    public UEGSC2SActiveServantSkill() : base(129) { }
}
