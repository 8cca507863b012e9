using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 134. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SUIOpenEventNotify : UEGSCmd
{
    public UEGSC2SUIOpenEventNotify() : base(134) { }
}
