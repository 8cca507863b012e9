using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 101. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SQuickGoto : UEGSCmd
{
    public UEGSC2SQuickGoto() : base(101) { }
}
