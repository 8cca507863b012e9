using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 6. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SNPCSevGetContent : UEGSCmd
{
    public UEGSC2SNPCSevGetContent() : base(6) { }
}
