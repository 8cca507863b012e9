using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 0. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SLogout : UEGSCmd
{
    public UEGSC2SLogout() : base(0) { }
}
