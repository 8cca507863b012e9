using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 35. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CUnselect : UEGSCmd
{
    public UEGSS2CUnselect() : base(35) { }
}
