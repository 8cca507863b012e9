using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 226. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CMountUpgrade : UEGSCmd
{
    public UEGSS2CMountUpgrade() : base(226) { }
}
