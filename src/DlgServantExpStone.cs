/*
 * Fills a scroll view with the host's active servants and a grid with one cell per experience
 * stone kind, and totals the stones held. The stone grid is built once in OnInit, while the
 * servant list and the total are rebuilt on every show, keeping the previous servant selection
 * when it still fits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Feeding experience stones to servants: the active servants to choose from (the stone cells
/// feed the selected one) and how many stones of each kind the host holds.
/// </summary>
public class DlgServantExpStone : DlgPanel
{
    public DlgScrollView ServantView;
    public DlgGridView StoneView;       // one cell a stone kind
    public UILabel StoneCountLabel;     // stones held, all kinds

    private List<UEHostServant.ServantItem> mServants = new List<UEHostServant.ServantItem>();

    public override void OnInit()
    {
        base.OnInit();
        if (StoneView != null)
        {
            // StoneTypeCount sizes the grid, so cell index i stands for the stone kind that
            // OnCreateStoneCell casts back from i.
            StoneView.Init((int)UEServantDef.ExpStoneType.StoneTypeCount, OnCreateStoneCell);
            StoneView.UpdateView(-1);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateView();
    }

    public void UpdateView()
    {
        UEHostServant hostServant = UEGlobal.GetHostServant();
        mServants = hostServant != null ? hostServant.GetActivedServants() : new List<UEHostServant.ServantItem>();
        if (ServantView != null)
        {
            // Read before Init rebuilds the list; example: a previous selection of 4 with only 3
            // servants falls back to 0, while 2 is kept.
            int selected = ServantView.CurSelectlIndex;
            ServantView.Init(mServants.Count, OnCreateServantCell, null);
            ServantView.UpdateView(selected >= 0 && selected < mServants.Count ? selected : 0);
        }
        if (StoneCountLabel != null)
        {
            int count = 0;
            // Sums every kind from Stone1 up to, but not including, StoneTypeCount.
            for (UEServantDef.ExpStoneType t = UEServantDef.ExpStoneType.Stone1; t < UEServantDef.ExpStoneType.StoneTypeCount; t++)
            {
                count += UEServantUitl.GetServantExpStoneCount(t);
            }
            StoneCountLabel.text = count.ToString();
        }
    }

    void OnCreateStoneCell(DlgGridCell cell, int index)
    {
        DlgServantStoneItemCell stoneCell = cell as DlgServantStoneItemCell;
        if (stoneCell != null)
        {
            stoneCell.Init((UEServantDef.ExpStoneType)index);
        }
    }

    void OnCreateServantCell(DlgGridCell cell, int index)
    {
        DlgServantExpStoneCell servantCell = cell as DlgServantExpStoneCell;
        if (servantCell != null && index >= 0 && index < mServants.Count)
        {
            servantCell.Item = mServants[index];
        }
    }
}
