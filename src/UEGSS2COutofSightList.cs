using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 29. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2COutofSightList : UEGSCmd
{
    public UEGSS2COutofSightList() : base(29) { }
}
