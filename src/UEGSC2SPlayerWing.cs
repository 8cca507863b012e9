using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 121. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SPlayerWing : UEGSCmd
{
    public UEGSC2SPlayerWing() : base(121) { }
}
