using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 234. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SServantEquipDecompose : UEGSCmd
{
    public UEGSC2SServantEquipDecompose() : base(234) { }
}
