using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 47. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CSkillMoveNotify : UEGSCmd
{
    public UEGSS2CSkillMoveNotify() : base(47) { }
}
