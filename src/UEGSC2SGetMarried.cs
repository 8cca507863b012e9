using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 137. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGetMarried : UEGSCmd
{
    public UEGSC2SGetMarried() : base(137) { }
}
