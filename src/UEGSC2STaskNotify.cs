using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 55. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2STaskNotify : UEGSCmd
{
    public UEGSC2STaskNotify() : base(55) { }
}
