using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 37. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2STransport : UEGSCmd
{
    public UEGSC2STransport() : base(37) { }
}
