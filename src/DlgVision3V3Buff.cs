using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgVision3V3Buff: the members the code calls on it.
/// </summary>
public class DlgVision3V3Buff : DlgPanel
{
    public void UpdateBuff(UEGSS2CBloodArenaBuffChoose bloodBuffChoose)
    {
        throw new NotImplementedException();
    }

    public void BuffBuyRe(UEGSS2CBloodBuffBuy bloodBuff)
    {
        throw new NotImplementedException();
    }
}
