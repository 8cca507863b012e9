using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 53. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SSwitchBrnach : UEGSCmd
{
    public UEGSC2SSwitchBrnach() : base(53) { }
}
