using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 43. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SInstanceCreateAck : UEGSCmd
{
    public UEGSC2SInstanceCreateAck() : base(43) { }
}
