using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 143. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SMountEquipUpgrade : UEGSCmd
{
    public UEGSC2SMountEquipUpgrade() : base(143) { }
}
