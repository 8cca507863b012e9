using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 116. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SPlayerChargePvpladderCount : UEGSCmd
{
    public UEGSC2SPlayerChargePvpladderCount() : base(116) { }
}
