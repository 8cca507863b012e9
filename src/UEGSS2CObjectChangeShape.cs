using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 38. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CObjectChangeShape : UEGSCmd
{
    public UEGSS2CObjectChangeShape() : base(38) { }
}
