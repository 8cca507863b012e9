using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 236. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SApocalypseSpecialBarrierChoose : UEGSCmd
{
    public UEGSC2SApocalypseSpecialBarrierChoose() : base(236) { }
}
