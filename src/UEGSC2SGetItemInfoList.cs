using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 21. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGetItemInfoList : UEGSCmd
{
    public UEGSC2SGetItemInfoList() : base(21) { }
}
