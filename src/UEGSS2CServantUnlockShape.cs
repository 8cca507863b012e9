using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 218. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CServantUnlockShape : UEGSCmd
{
    public UEGSS2CServantUnlockShape() : base(218) { }
}
