/*
 * Each time it shows, the dialog reads the prizes the lottery kept from the last draw and gives
 * the grid one cell per prize, with the prize count on a label. The again button repeats a draw
 * with the fund and draw types the lottery remembers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The prizes of the last draw (UELottery.LastPrizes), one item icon a prize, and the button that
/// draws the same kind again.
/// </summary>
public class DlgLotteryResult : DlgPanel
{
    public DlgGridView PrizeView;
    public UILabel PrizeCountLabel;
    public DlgButton AgainBtn;

    private UEGSS2CLuckyDrawResult.Prize[] mPrizes = new UEGSS2CLuckyDrawResult.Prize[0];

    public override void OnInit()
    {
        base.OnInit();
        if (AgainBtn != null)
        {
            AgainBtn.SetOnClickCallback(OnAgainClick);
        }
    }

    // the last draw's prizes, each time the dialog shows
    public override void OnShow()
    {
        base.OnShow();
        UELottery lottery = UEGlobal.GetLottery();
        // Without a lottery the array is empty, so the label reads 0 and the grid gets no cells.
        mPrizes = lottery != null ? lottery.LastPrizes : new UEGSS2CLuckyDrawResult.Prize[0];
        if (PrizeCountLabel != null)
        {
            PrizeCountLabel.text = mPrizes.Length.ToString();
        }
        if (PrizeView != null)
        {
            PrizeView.Init(mPrizes.Length, OnCreatePrize, null);
            PrizeView.UpdateView();
        }
    }

    private void OnCreatePrize(DlgGridCell cell, int index)
    {
        DlgInventoryItem icon = cell.GetComponent<DlgInventoryItem>();
        if (icon != null && index < mPrizes.Length)
        {
            // Each prize becomes an item from its template id and count. If the item can't be
            // created, the cell is left as it was.
            UEIvtrItem item = UEIvtrItem.CreateItem(mPrizes[index].tid, 0, mPrizes[index].count);
            if (item != null)
            {
                icon.SetItem(item, -1);
            }
        }
    }

    private void OnAgainClick()
    {
        UELottery lottery = UEGlobal.GetLottery();
        if (lottery != null)
        {
            UEC2SCmd.CmdLuckyDraw(lottery.LastFundType, lottery.LastDrawType);
        }
    }
}
