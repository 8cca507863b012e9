using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 95. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CDynRegionInfo : UEGSCmd
{
    public UEGSS2CDynRegionInfo() : base(95) { }
}
