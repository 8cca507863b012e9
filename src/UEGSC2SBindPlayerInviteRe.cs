using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 65. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SBindPlayerInviteRe : UEGSCmd
{
    public UEGSC2SBindPlayerInviteRe() : base(65) { }
}
