using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 127. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGainCompensateExp : UEGSCmd
{
    public UEGSC2SGainCompensateExp() : base(127) { }
}
