using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 26. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CObjectSneak : UEGSCmd
{
    public UEGSS2CObjectSneak() : base(26) { }
}
