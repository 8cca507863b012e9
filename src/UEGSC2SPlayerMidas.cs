using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 62. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SPlayerMidas : UEGSCmd
{
    public UEGSC2SPlayerMidas() : base(62) { }
}
