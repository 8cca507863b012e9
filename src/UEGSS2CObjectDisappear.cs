using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 16. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CObjectDisappear : UEGSCmd
{
    public UEGSS2CObjectDisappear() : base(16) { }
}
