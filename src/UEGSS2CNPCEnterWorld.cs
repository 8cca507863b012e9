using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 11. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CNPCEnterWorld : UEGSCmd
{
    public UEGSS2CNPCEnterWorld() : base(11) { }
}
