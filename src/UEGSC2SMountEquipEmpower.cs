using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 142. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SMountEquipEmpower : UEGSCmd
{
    public UEGSC2SMountEquipEmpower() : base(142) { }
}
