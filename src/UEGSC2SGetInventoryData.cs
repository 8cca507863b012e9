using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 19. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGetInventoryData : UEGSCmd
{
    public UEGSC2SGetInventoryData() : base(19) { }
}
