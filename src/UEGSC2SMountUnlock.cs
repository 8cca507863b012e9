using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 107. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SMountUnlock : UEGSCmd
{
    public UEGSC2SMountUnlock() : base(107) { }
}
