using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 308. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CHomeInvertoryQueryRe : UEGSCmd
{
    public UEGSS2CHomeInvertoryQueryRe() : base(308) { }
}
