using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 17. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CObjectStartAttack : UEGSCmd
{
    public UEGSS2CObjectStartAttack() : base(17) { }
}
