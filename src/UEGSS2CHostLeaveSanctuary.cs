using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 144. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CHostLeaveSanctuary : UEGSCmd
{
    public UEGSS2CHostLeaveSanctuary() : base(144) { }
}
