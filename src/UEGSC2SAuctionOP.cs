using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 60. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SAuctionOP : UEGSCmd
{
    public UEGSC2SAuctionOP() : base(60) { }
}
