using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 232. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CPlayerBindInvite : UEGSCmd
{
    public UEGSS2CPlayerBindInvite() : base(232) { }
}
