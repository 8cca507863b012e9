using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 18. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SSortInventory : UEGSCmd
{
    public UEGSC2SSortInventory() : base(18) { }
}
