using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 123. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CBranchData : UEGSCmd
{
    public UEGSS2CBranchData() : base(123) { }
}
