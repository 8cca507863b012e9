using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 229. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SMilitaryMedalUpgrade : UEGSCmd
{
    public UEGSC2SMilitaryMedalUpgrade() : base(229) { }
}
