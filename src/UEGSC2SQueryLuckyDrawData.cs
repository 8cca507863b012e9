using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 38. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SQueryLuckyDrawData : UEGSCmd
{
    public UEGSC2SQueryLuckyDrawData() : base(38) { }
}
