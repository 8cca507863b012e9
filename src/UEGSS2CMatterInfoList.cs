using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 5. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CMatterInfoList : UEGSCmd
{
    public UEGSS2CMatterInfoList() : base(5) { }
}
