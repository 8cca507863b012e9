using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 117. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CTaskDeliverExp : UEGSCmd
{
    public UEGSS2CTaskDeliverExp() : base(117) { }
}
