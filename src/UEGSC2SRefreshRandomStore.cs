using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 88. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SRefreshRandomStore : UEGSCmd
{
    public UEGSC2SRefreshRandomStore() : base(88) { }
}
