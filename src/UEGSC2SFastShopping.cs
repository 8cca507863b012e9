using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 71. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SFastShopping : UEGSCmd
{
    public UEGSC2SFastShopping() : base(71) { }
}
