using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 42. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CObjPerformSkill : UEGSCmd
{
    public UEGSS2CObjPerformSkill() : base(42) { }
}
