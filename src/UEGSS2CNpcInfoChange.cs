using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 63. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CNpcInfoChange : UEGSCmd
{
    public UEGSS2CNpcInfoChange() : base(63) { }
}
