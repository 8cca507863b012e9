using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 141. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SMountUnloadEquip : UEGSCmd
{
    public UEGSC2SMountUnloadEquip() : base(141) { }
}
