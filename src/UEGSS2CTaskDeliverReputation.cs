using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 119. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CTaskDeliverReputation : UEGSCmd
{
    public UEGSS2CTaskDeliverReputation() : base(119) { }
}
