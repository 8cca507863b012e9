using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 228. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SMilitaryTitleUnlayMedal : UEGSCmd
{
    public UEGSC2SMilitaryTitleUnlayMedal() : base(228) { }
}
