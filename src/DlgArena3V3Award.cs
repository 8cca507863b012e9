/*
 * Lists the arena's money and cash win rewards in two grids, one row per config entry. Each row
 * shows the entries in reverse order with alternating backgrounds.
 */
using UnityEngine;


public class DlgArena3V3Award : DlgPanel
{
    public DlgGridView MoneyGridView;
    public DlgGridView CashGridView;

    ARENA_CONFIG mConfig;
    public override void OnInit()
    {
        base.OnInit();
        mConfig = UEDataUtil.GetArenaConfig();
        // Without an arena config neither grid is initialised, and the cell callbacks are never
        // set up.
        if (mConfig == null)
            return;


        if (MoneyGridView != null)
        {
            MoneyGridView.Init(mConfig.moneyAwards.Length, MoneyCellCreate);
            MoneyGridView.UpdateView();
        }

        if (CashGridView != null)
        {
            CashGridView.Init(mConfig.cashAwards.Length, CashCellCreate);
            CashGridView.UpdateView();
        }
    }

    void MoneyCellCreate(DlgGridCell cell, int index)
    {
        DlgArena3V3AwardItem c = cell.GetComponent<DlgArena3V3AwardItem>();
        if (c != null)
        {
            // Rows run from the last entry to the first: with six entries, row 0 shows entry 5 and
            // passes 5 as its win count.
            int newIndex = mConfig.moneyAwards.Length - index -1;
            c.SetInfo(mConfig.moneyAwards[newIndex], newIndex);
            if (c.Bg1 != null && c.Bg2 != null)
            {
                // The background alternates by displayed row, not by config index.
                if (index % 2 == 0)
                {
                    c.Bg1.SetActive(true);
                    c.Bg2.SetActive(false);
                }
                else
                {
                    c.Bg1.SetActive(false);
                    c.Bg2.SetActive(true);
                }
            }
        }
    }

    void CashCellCreate(DlgGridCell cell, int index)
    {
        DlgArena3V3AwardItem c = cell.GetComponent<DlgArena3V3AwardItem>();
        if (c != null)
        {
            int newIndex = mConfig.cashAwards.Length - index - 1;
            c.SetInfo(mConfig.cashAwards[newIndex], newIndex);
            if (c.Bg1 != null && c.Bg2 != null)
            {
                if (index % 2 == 0)
                {
                    c.Bg1.SetActive(true);
                    c.Bg2.SetActive(false);
                }
                else
                {
                    c.Bg1.SetActive(false);
                    c.Bg2.SetActive(true);
                }
            }
        }
    }
}
