using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 183. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CLeagueBossActivityResult : UEGSCmd
{
    public UEGSS2CLeagueBossActivityResult() : base(183) { }
}
