/*
 * Lists one buyable gift per VIP level above level 0 in VIP_CONFIG, with list index i standing for
 * config level i+1. UpDateUI builds parallel lists of gift ids and states, rebuilds the scroll
 * view whose cell callback reads those lists by index, and arms a one-shot scroll that the next
 * Tick performs.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgVIPGift : DlgPanel
{
    public enum CellState
    {
        State_Todo = 0,
        State_Buy,
        State_Done,
    }

    public DlgScrollView ScrollView;

    private List<int> mGiftID = new List<int>();
    private List<CellState> mGiftState = new List<CellState>();
    private UEHostVip mVip = null;
    private int mScrollToIndex;

    public override void OnInit()
    {
        base.OnInit();
        UpDateUI();
    }

    public void UpDateUI()
    {
        if (UEGlobal.GetHostUser() == null)
            return;
        mVip = UEGlobal.GetHostUser().VipInfo;
        if (mVip == null)
            return;

        VIP_CONFIG conf = UEDataUtil.GetVipConfig();
        if (conf == null)
            return;

        mGiftState.Clear();
        for (int i = 1; i < conf.level_conf.Length; ++i)
        {
            if ((mVip.VipGiftReceived & (1 << i)) > 0)
            {
                mGiftState.Add(CellState.State_Done);
            }            
            else if (i > mVip.VipLevel)
            {
                mGiftState.Add(CellState.State_Todo);             
            }
            else
            {
                mGiftState.Add(CellState.State_Buy);
            }
        }

        mGiftID.Clear();
        for (int j = 1; j < conf.level_conf.Length; ++j)
        {
            mGiftID.Add(conf.level_conf[j].award_content_id);
        }

        if (ScrollView != null)
        {
            ScrollView.Clear();
            // Below VIP level 15 exactly 15 cells are created; from level 15 up, there is one cell
            // per configured level after index 0.
            if (mVip.VipLevel < 15)
            {
                ScrollView.Init(15, OnCreateScrollCell);
            }
            else
            {
                ScrollView.Init(conf.level_conf.Length - 1, OnCreateScrollCell);
            }
            ScrollView.UpdateView();
            // GetIndexForBuy returns the first level whose bit is clear, or -1, and the cell index
            // is one less, so level 1 scrolls to cell 0.
            if (GetIndexForBuy() > 0)
            {
                mScrollToIndex = GetIndexForBuy() - 1;
                ScrollView._scrollTo = true;
            }
        }
    }

    public void OnCreateScrollCell(DlgGridCell item, int index)
    {
        DlgVipGiftCell cell = item.GetComponent<DlgVipGiftCell>();
        if (cell != null)
        {
            cell.Init(mGiftID[index], index, mGiftState[index]);
        }
    }

    private int GetIndexForBuy()
    {
        // VipLevel is not consulted, so the first unbought gift found may still be out of reach.
        int index = -1;
        VIP_CONFIG conf = UEDataUtil.GetVipConfig();
        if (conf == null)
            return index;

        if (UEGlobal.GetHostUser() == null)
            return index;
        mVip = UEGlobal.GetHostUser().VipInfo;
        if (mVip == null)
            return index;

        for (int i = 1; i < conf.level_conf.Length; ++i)
        {
            if ((mVip.VipGiftReceived & (1 << i)) == 0)
            {
                index = i;
                break;
            }
        }
        return index;
    }

    protected override void Tick()
    {
        base.Tick();
        // The scroll is deferred to Tick and the flag is cleared after use, so it runs once per
        // UpDateUI.
        if (ScrollView != null && ScrollView._scrollTo)
        {
            ScrollView.ScrollToCell(mScrollToIndex);
            ScrollView._scrollTo = false;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mGiftID = null;
        mGiftState = null;
    }
}
