using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 113. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SQueryPortraitInfo : UEGSCmd
{
    public UEGSC2SQueryPortraitInfo() : base(113) { }
}
