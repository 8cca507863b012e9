using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 4. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CNPCInfoList : UEGSCmd
{
    public UEGSS2CNPCInfoList() : base(4) { }
}
