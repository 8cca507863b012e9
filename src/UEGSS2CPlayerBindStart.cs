using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 234. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CPlayerBindStart : UEGSCmd
{
    public UEGSS2CPlayerBindStart() : base(234) { }
}
