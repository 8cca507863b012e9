using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 85. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGetSacrificeData : UEGSCmd
{
    public UEGSC2SGetSacrificeData() : base(85) { }
}
