using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 25. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CMatterPickup : UEGSCmd
{
    public UEGSS2CMatterPickup() : base(25) { }
}
