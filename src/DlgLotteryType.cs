using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One kind of draw in the lottery dialog (what it is paid with, one or ten at once): its free
/// draws left and the button that draws.
/// </summary>
public class DlgLotteryType : DlgChild
{
    public DlgButton DrawBtn;
    public UILabel FreeLabel;

    private UELottery.FUND_TYPE mFundType;
    private UELottery.DRAW_TYPE mDrawType;

    public void SetLotteryType(UELottery.FUND_TYPE fundType, UELottery.DRAW_TYPE drawType)
    {
        mFundType = fundType;
        mDrawType = drawType;
        if (DrawBtn != null)
        {
            DrawBtn.SetOnClickCallback(OnDrawClick);
        }
        Refresh();
    }

    /// <summary>
    /// The free draws of this kind: single money draws use the lucky lottery's, single mount
    /// money draws the mount lottery's; the others have none.
    /// </summary>
    public int GetFreeTimes()
    {
        UELottery lottery = UEGlobal.GetLottery();
        if (lottery == null || mDrawType != UELottery.DRAW_TYPE.ONE_TIME)
            return 0;
        if (mFundType == UELottery.FUND_TYPE.MONEY)
            return lottery.FreeLuckyLotteryTimes;
        if (mFundType == UELottery.FUND_TYPE.MONEY_MOUNT)
            return lottery.FreeMountLotteryTimes;
        return 0;
    }

    public void Refresh()
    {
        if (FreeLabel != null)
        {
            int free = GetFreeTimes();
            FreeLabel.text = free > 0 ? string.Format(UEGlobal.GetString("LOTTERY_FREE_TIMES"), free) : string.Empty;
        }
    }

    /// <summary>
    /// Periodic refresh the lottery dialog drives (countdowns, free draws).
    /// </summary>
    public new void Tick()
    {
        Refresh();
    }

    private void OnDrawClick()
    {
        UEC2SCmd.CmdLuckyDraw(mFundType, mDrawType);
    }
}
