using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 167. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CLEAGUE_ACTIVITY_EXP : UEGSCmd
{
    public UEGSS2CLEAGUE_ACTIVITY_EXP() : base(167) { }
}
