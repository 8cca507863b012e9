using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 54. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SResetInstanceTimes : UEGSCmd
{
    public UEGSC2SResetInstanceTimes() : base(54) { }
}
