using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 14. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SQueryObjectInfo : UEGSCmd
{
    public UEGSC2SQueryObjectInfo() : base(14) { }
}
