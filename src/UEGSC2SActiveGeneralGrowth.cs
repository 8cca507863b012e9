using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 242. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SActiveGeneralGrowth : UEGSCmd
{
    public UEGSC2SActiveGeneralGrowth() : base(242) { }
}
