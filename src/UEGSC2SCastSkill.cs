using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 9. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SCastSkill : UEGSCmd
{
    public UEGSC2SCastSkill() : base(9) { }
}
