using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 76. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SResetArenaRecord : UEGSCmd
{
    public UEGSC2SResetArenaRecord() : base(76) { }
}
