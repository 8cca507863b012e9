using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 106. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SServantUpgrade : UEGSCmd
{
    public UEGSC2SServantUpgrade() : base(106) { }
}
