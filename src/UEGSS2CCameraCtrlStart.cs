using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 158. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CCameraCtrlStart : UEGSCmd
{
    public UEGSS2CCameraCtrlStart() : base(158) { }
}
