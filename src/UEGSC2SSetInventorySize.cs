using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 29. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SSetInventorySize : UEGSCmd
{
    public UEGSC2SSetInventorySize() : base(29) { }
}
