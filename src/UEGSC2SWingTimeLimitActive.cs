using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 122. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SWingTimeLimitActive : UEGSCmd
{
    public UEGSC2SWingTimeLimitActive() : base(122) { }
}
