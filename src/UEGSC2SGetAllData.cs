using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 8. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGetAllData : UEGSCmd
{
    public UEGSC2SGetAllData() : base(8) { }
}
