using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 21. It carries no fields beyond the command code.
/// </summary>
public class UEGSS2CPlayerEquipmentHide : UEGSCmd
{
    public UEGSS2CPlayerEquipmentHide() : base(21) { }
}
