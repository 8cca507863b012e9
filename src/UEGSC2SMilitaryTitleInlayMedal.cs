using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 227. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SMilitaryTitleInlayMedal : UEGSCmd
{
    public UEGSC2SMilitaryTitleInlayMedal() : base(227) { }
}
