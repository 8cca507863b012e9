using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 64. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SBindPlayerInvite : UEGSCmd
{
    public UEGSC2SBindPlayerInvite() : base(64) { }
}
