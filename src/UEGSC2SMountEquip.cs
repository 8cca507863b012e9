using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 140. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SMountEquip : UEGSCmd
{
    public UEGSC2SMountEquip() : base(140) { }
}
