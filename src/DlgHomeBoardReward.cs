/*
 * Init takes a gather result, keeps its gift list and sets the outcome label, then the grid's
 * create callback builds one item icon per kept gift.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a visitor's search of a landmark gave (HOME_VISTOR_GATHER_RESULT): the items, or the
/// failure (giftbag_type -1).
/// </summary>
public class DlgHomeBoardReward : DlgPanel
{
    public DlgGridView RewardView;
    public UILabel ResultLabel;

    private UEGSS2CHomeVistorGatherResult.gift_info[] mGifts = new UEGSS2CHomeVistorGatherResult.gift_info[0];

    public void Init(UEGSS2CHomeVistorGatherResult cmd)
    {
        // Any negative type counts as failure, and a failed result shows no items even if infos is
        // filled.
        bool failed = cmd.giftbag_type < 0;
        // A null infos list becomes an empty array, so the grid gets a count of zero.
        mGifts = failed || cmd.infos == null ? new UEGSS2CHomeVistorGatherResult.gift_info[0] : cmd.infos;
        if (ResultLabel != null)
        {
            // Type 2, for example, reads the string "HOME_GATHER_GIFTBAG_2".
            ResultLabel.text = UEGlobal.GetString(failed ? "HOME_GATHER_FAIL" : "HOME_GATHER_GIFTBAG_" + cmd.giftbag_type);
        }
        if (RewardView != null)
        {
            RewardView.Init(mGifts.Length, OnCreateGift, null);
            RewardView.UpdateView();
        }
    }

    private void OnCreateGift(DlgGridCell cell, int index)
    {
        DlgInventoryItem icon = cell.GetComponent<DlgInventoryItem>();
        // Cells past the kept list are left untouched.
        if (icon != null && index < mGifts.Length)
        {
            UEIvtrItem item = UEIvtrItem.CreateItem(mGifts[index].tid, 0, mGifts[index].cnt);
            if (item != null)
            {
                icon.SetItem(item, -1);
            }
        }
    }
}
