using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 82. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SBuyVipGift : UEGSCmd
{
    public UEGSC2SBuyVipGift() : base(82) { }
}
