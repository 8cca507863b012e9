using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 89. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SDuelRequest : UEGSCmd
{
    public UEGSC2SDuelRequest() : base(89) { }
}
