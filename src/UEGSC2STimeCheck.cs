using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 12. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2STimeCheck : UEGSCmd
{
    public UEGSC2STimeCheck() : base(12) { }
}
