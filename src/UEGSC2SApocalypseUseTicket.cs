using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 239. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SApocalypseUseTicket : UEGSCmd
{
    public UEGSC2SApocalypseUseTicket() : base(239) { }
}
