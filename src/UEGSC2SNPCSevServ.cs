using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 7. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SNPCSevServ : UEGSCmd
{
    public UEGSC2SNPCSevServ() : base(7) { }
}
