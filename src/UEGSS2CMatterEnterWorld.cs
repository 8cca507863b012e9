using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 13. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CMatterEnterWorld : UEGSCmd
{
    public UEGSS2CMatterEnterWorld() : base(13) { }
}
