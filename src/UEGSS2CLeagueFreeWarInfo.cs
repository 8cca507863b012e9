using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 163. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CLeagueFreeWarInfo : UEGSCmd
{
    public UEGSS2CLeagueFreeWarInfo() : base(163) { }
}
