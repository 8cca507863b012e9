using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 8. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CLeaveSlice : UEGSCmd
{
    public UEGSS2CLeaveSlice() : base(8) { }
}
