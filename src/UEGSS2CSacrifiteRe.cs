using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 179. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CSacrifiteRe : UEGSCmd
{
    public UEGSS2CSacrifiteRe() : base(179) { }
}
