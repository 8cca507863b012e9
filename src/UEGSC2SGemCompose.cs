using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 79. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGemCompose : UEGSCmd
{
    public UEGSC2SGemCompose() : base(79) { }
}
