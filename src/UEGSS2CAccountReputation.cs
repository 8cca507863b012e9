using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 141. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CAccountReputation : UEGSCmd
{
    public UEGSS2CAccountReputation() : base(141) { }
}
