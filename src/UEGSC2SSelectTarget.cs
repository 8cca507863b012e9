using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 2. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SSelectTarget : UEGSCmd
{
    public UEGSC2SSelectTarget() : base(2) { }
}
