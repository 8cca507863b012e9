using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 132. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SSwitchBloodSKill : UEGSCmd
{
    public UEGSC2SSwitchBloodSKill() : base(132) { }
}
