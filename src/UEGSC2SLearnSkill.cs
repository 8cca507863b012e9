using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 50. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SLearnSkill : UEGSCmd
{
    public UEGSC2SLearnSkill() : base(50) { }
}
