using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 65. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CNpcStrongFactorChange : UEGSCmd
{
    public UEGSS2CNpcStrongFactorChange() : base(65) { }
}
