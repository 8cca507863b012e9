using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 5. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SNPCSevHello : UEGSCmd
{
    public UEGSC2SNPCSevHello() : base(5) { }
}
