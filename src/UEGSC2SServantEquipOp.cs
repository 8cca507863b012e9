using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 233. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SServantEquipOp : UEGSCmd
{
    public UEGSC2SServantEquipOp() : base(233) { }
}
