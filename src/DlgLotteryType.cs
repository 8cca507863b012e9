using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgLotteryType: the members the code calls on it.
/// </summary>
public class DlgLotteryType : DlgChild
{
    public void SetLotteryType(UELottery.FUND_TYPE mONEY, UELottery.DRAW_TYPE oNE_TIME)
    {
        throw new NotImplementedException();
    }

    public object Refresh;
}
