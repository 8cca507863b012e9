using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 84. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SBindSpreadCode : UEGSCmd
{
    public UEGSC2SBindSpreadCode() : base(84) { }
}
