using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 154. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CFastShoppingRE : UEGSCmd
{
    public UEGSS2CFastShoppingRE() : base(154) { }
}
