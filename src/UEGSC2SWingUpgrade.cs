using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 120. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SWingUpgrade : UEGSCmd
{
    public UEGSC2SWingUpgrade() : base(120) { }
}
