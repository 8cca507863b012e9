using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 168. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CLeagueDinnerInfo : UEGSCmd
{
    public UEGSS2CLeagueDinnerInfo() : base(168) { }
}
