using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 16. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SSwapItem : UEGSCmd
{
    public UEGSC2SSwapItem() : base(16) { }
}
