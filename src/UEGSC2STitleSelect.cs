using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 73. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2STitleSelect : UEGSCmd
{
    public UEGSC2STitleSelect() : base(73) { }
}
