using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 59. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SClearFatigue : UEGSCmd
{
    public UEGSC2SClearFatigue() : base(59) { }
}
