/*
 * Base panel for welfare activities with several award tiers. OnInitActivity fills a scroll view
 * with one batch-award cell per tier, scrolls to the default tier, and wires a buy button that
 * closes this panel and opens the activity's buy panel. Subclasses replace RefreshBatchAwardView
 * or OnCreateWelfareCell to change the layout.
 */
using System;

//******************************
// Filename:    DlgWelfareMultiAward.cs
// Date:        2015/11/03
// Summary:     福利界面:多物品等级奖励基类
//******************************
public class DlgWelfareMultiAward : DlgWelfareBase
{
    public DlgScrollView BatchAwardScrollView;
    public DlgButton BuyBtn;

    protected override void OnInitActivity()
    {
        base.OnInitActivity();

        if (UEGlobal.GetWelfareMan() == null || mWelfare == null || mWelfare.GetAwards() == null)
        {
            return;
        }

        RefreshBatchAwardView();

        if (BuyBtn != null)
        {
            BuyBtn.SetOnClickCallback(BuyBtnOnClick);
            // Shown for VIP-condition or random-condition activities, or whenever the player lacks
            // the qualification.
            BuyBtn.Show(mWelfare.GetCondition() == UEWelfare.WelfareCondition.COND_VIP || mWelfare.GetCondition() == UEWelfare.WelfareCondition.COND_RAND || !mWelfare.HasQualification());
        }
    }

    // 刷新奖励界面
    protected virtual void RefreshBatchAwardView()
    {
        if (BatchAwardScrollView != null)
        {
            BatchAwardScrollView.Init(mWelfare.GetAwards().Count, OnCreateWelfareCell, null);
            BatchAwardScrollView.UpdateView(-1);
            BatchAwardScrollView.ScrollToCell(mWelfare.GetDefaultShowAwardIndex(), false);
        }
    }

    /// <summary>
    /// Lets subclasses run DlgWelfareBase.OnInitActivity without this class's override.
    /// </summary>
    protected void DlgWelfareBaseOnInitActivityProxy()
    {
        base.OnInitActivity();
    }

    // 点击了购买
    private void BuyBtnOnClick()
    {
        if (mWelfare != null)
        { 
            // This panel closes before the buy panel opens, and InitActivity then gives that panel
            // the same activity.
            Close();

            DlgWelfareBase dlg = DlgWelfareCell.OpenRefPanel(mWelfare.GetRefBuyPanelName());
            if (dlg != null)
            {
                dlg.InitActivity(mWelfare);
            }
        }
    }

    protected virtual void OnCreateWelfareCell(DlgGridCell cell, int index)
    {
        DlgWelfareBatchAwardCell multiCell = cell as DlgWelfareBatchAwardCell;
        if (multiCell != null)
        {
            multiCell.Init(mWelfare.GetAwards()[index]);
        }
    }
}
