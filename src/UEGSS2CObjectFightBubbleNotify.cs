using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 202. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CObjectFightBubbleNotify : UEGSCmd
{
    public UEGSS2CObjectFightBubbleNotify() : base(202) { }
}
