using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 233. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CPlayerBindInviteRe : UEGSCmd
{
    public UEGSS2CPlayerBindInviteRe() : base(233) { }
}
