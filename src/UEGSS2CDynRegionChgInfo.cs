using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 96. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CDynRegionChgInfo : UEGSCmd
{
    public UEGSS2CDynRegionChgInfo() : base(96) { }
}
