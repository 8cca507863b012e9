using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 117. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SMountTimeLimitActive : UEGSCmd
{
    public UEGSC2SMountTimeLimitActive() : base(117) { }
}
