using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgVision3V3Start: the members the code calls on it.
/// </summary>
public class DlgVision3V3Start : DlgPanel
{
    public void UpdataInfo(UEGSS2CBloodArenaStart bloodArenaStart, object count_down)
    {
        throw new NotImplementedException();
    }
}
