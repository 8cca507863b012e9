using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 42. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SQueryInstancePlayer : UEGSCmd
{
    public UEGSC2SQueryInstancePlayer() : base(42) { }
}
