using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 238. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SApocalypseBuyTicket : UEGSCmd
{
    public UEGSC2SApocalypseBuyTicket() : base(238) { }
}
