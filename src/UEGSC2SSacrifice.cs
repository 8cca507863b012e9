using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 86. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SSacrifice : UEGSCmd
{
    public UEGSC2SSacrifice() : base(86) { }
}
