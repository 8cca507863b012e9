using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 227. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CMountBreak : UEGSCmd
{
    public UEGSS2CMountBreak() : base(227) { }
}
