using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 123. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SPlayerExchange : UEGSCmd
{
    public UEGSC2SPlayerExchange() : base(123) { }
}
