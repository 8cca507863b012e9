using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 31. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SItemToMoney : UEGSCmd
{
    public UEGSC2SItemToMoney() : base(31) { }
}
