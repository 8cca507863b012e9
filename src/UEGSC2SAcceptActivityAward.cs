using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 72. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SAcceptActivityAward : UEGSCmd
{
    public UEGSC2SAcceptActivityAward() : base(72) { }
}
