using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 48. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CSkillCastError : UEGSCmd
{
    public UEGSS2CSkillCastError() : base(48) { }
}
