using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 46. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CObjectBeHurt : UEGSCmd
{
    public UEGSS2CObjectBeHurt() : base(46) { }
}
