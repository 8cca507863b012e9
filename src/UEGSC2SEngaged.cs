using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 135. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SEngaged : UEGSCmd
{
    public UEGSC2SEngaged() : base(135) { }
}
