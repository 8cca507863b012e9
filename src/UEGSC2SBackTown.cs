using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 4. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SBackTown : UEGSCmd
{
    public UEGSC2SBackTown() : base(4) { }
}
