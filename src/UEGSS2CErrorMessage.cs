using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 20. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CErrorMessage : UEGSCmd
{
    public UEGSS2CErrorMessage() : base(20) { }
}
