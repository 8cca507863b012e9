using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 139. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGOTOCouple : UEGSCmd
{
    public UEGSC2SGOTOCouple() : base(139) { }
}
