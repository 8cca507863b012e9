using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 74. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2STitleView : UEGSCmd
{
    public UEGSC2STitleView() : base(74) { }
}
