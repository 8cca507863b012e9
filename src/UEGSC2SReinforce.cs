using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 26. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SReinforce : UEGSCmd
{
    public UEGSC2SReinforce() : base(26) { }
}
