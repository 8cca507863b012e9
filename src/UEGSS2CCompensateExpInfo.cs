using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 261. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CCompensateExpInfo : UEGSCmd
{
    public UEGSS2CCompensateExpInfo() : base(261) { }
}
