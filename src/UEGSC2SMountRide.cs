using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 110. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SMountRide : UEGSCmd
{
    public UEGSC2SMountRide() : base(110) { }
}
