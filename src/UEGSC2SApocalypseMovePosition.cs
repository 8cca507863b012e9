using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 240. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SApocalypseMovePosition : UEGSCmd
{
    public UEGSC2SApocalypseMovePosition() : base(240) { }
}
