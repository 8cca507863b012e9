using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 51. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SBatchLearnSkill : UEGSCmd
{
    public UEGSC2SBatchLearnSkill() : base(51) { }
}
