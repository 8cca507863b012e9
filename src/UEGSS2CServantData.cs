using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 211. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CServantData : UEGSCmd
{
    public UEGSS2CServantData() : base(211) { }
}
