using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 118. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SWingUnlock : UEGSCmd
{
    public UEGSC2SWingUnlock() : base(118) { }
}
