using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 287. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CBloodArenaBrief_info : UEGSCmd
{
    public UEGSS2CBloodArenaBrief_info() : base(287) { }
}
