using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 13. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SStopCharge : UEGSCmd
{
    public UEGSC2SStopCharge() : base(13) { }
}
