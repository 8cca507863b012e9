using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 105. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SSummonLocationUnlock : UEGSCmd
{
    public UEGSC2SSummonLocationUnlock() : base(105) { }
}
