using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 100. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SCureFriendPlayer : UEGSCmd
{
    public UEGSC2SCureFriendPlayer() : base(100) { }
}
