using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 6. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CNPCEnterSlice : UEGSCmd
{
    public UEGSS2CNPCEnterSlice() : base(6) { }
}
