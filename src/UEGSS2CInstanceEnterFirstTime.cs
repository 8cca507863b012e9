using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 106. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CInstanceEnterFirstTime : UEGSCmd
{
    public UEGSS2CInstanceEnterFirstTime() : base(106) { }
}
