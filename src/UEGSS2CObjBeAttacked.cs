using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 45. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CObjBeAttacked : UEGSCmd
{
    public UEGSS2CObjBeAttacked() : base(45) { }
}
