using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 301. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CBloodArenaPASSDATA : UEGSCmd
{
    public UEGSS2CBloodArenaPASSDATA() : base(301) { }
}
