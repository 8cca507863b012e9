using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 80. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SUseGiftCard : UEGSCmd
{
    public UEGSC2SUseGiftCard() : base(80) { }
}
