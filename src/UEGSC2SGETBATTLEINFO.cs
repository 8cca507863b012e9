using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 131. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGETBATTLEINFO : UEGSCmd
{
    public UEGSC2SGETBATTLEINFO() : base(131) { }
}
