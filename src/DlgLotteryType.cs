using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLotteryType: the members the code calls on it.
/// </summary>
public class DlgLotteryType : DlgChild
{
    public void SetLotteryType(UELottery.FUND_TYPE arg0, UELottery.DRAW_TYPE arg1)
    {
        throw new NotImplementedException();
    }

    public void Refresh()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Periodic refresh the lottery dialog drives (countdowns, free draws).
    /// </summary>
    public new void Tick()
    {
        throw new NotImplementedException();
    }
}
