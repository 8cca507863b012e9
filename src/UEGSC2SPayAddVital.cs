using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 48. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SPayAddVital : UEGSCmd
{
    public UEGSC2SPayAddVital() : base(48) { }
}
