using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 60. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CObjetSealChange : UEGSCmd
{
    public UEGSS2CObjetSealChange() : base(60) { }
}
