using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 125. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SRefineEquip : UEGSCmd
{
    public UEGSC2SRefineEquip() : base(125) { }
}
