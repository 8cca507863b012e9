using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 58. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SMailOP : UEGSCmd
{
    public UEGSC2SMailOP() : base(58) { }
}
