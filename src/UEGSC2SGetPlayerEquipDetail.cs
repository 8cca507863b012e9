using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Client-to-server game command 49. It carries no fields beyond the command code.
/// </summary>
public class UEGSC2SGetPlayerEquipDetail : UEGSCmd
{
    public UEGSC2SGetPlayerEquipDetail() : base(49) { }
}
