using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 108. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SMountUpgrade : UEGSCmd
{
    public UEGSC2SMountUpgrade() : base(108) { }
}
