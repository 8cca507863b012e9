using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 20. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGetItemInfo : UEGSCmd
{
    public UEGSC2SGetItemInfo() : base(20) { }
}
