/*
 * Runs the return-honor exchange page. ChangeWelfareType keeps the welfare as UEWelfareReturnHonor
 * only when its type matches, and OnInitActivity depends on that. OnInitActivity builds one scroll
 * cell per honor entry, shows the exchange currency's icon and owned amount, and hooks up the help
 * button. RefreshHonorInfo updates the owned amount and each existing cell's buy state without
 * rebuilding the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgWelfareReturnHonor : DlgWelfareBase
{
    public UILabel NameLabel = null;
    public UILabel CurrencyNum = null;
    public UISprite CurrencySp = null;

    public DlgButton HelpBtn = null;

    public DlgScrollView ScrollView = null;


    private UEWelfareReturnHonor mWelfareReturnHonor = null;
    private List<UIDataReturnHonor> mReturnHonorLst = null;

    // 兑换的货币
    private AwardType mCurrencyType = AwardType.None;
    private int mCurrencyId = 0;

    protected override void OnInitActivity()
    {
        base.OnInitActivity();

        if (mWelfareReturnHonor == null)
        {
            // Nothing is built unless ChangeWelfareType has matched the welfare type.
            return;
        }

        mReturnHonorLst = mWelfareReturnHonor.GetReturnHonorUIData();
        if (mReturnHonorLst != null && ScrollView != null)
        {
            ScrollView.Init(mReturnHonorLst.Count, AwardCellCreate, null);
            ScrollView.UpdateView();
        }

        // 兑换货币
        mWelfareReturnHonor.GetCurrencyData(ref mCurrencyId,
                                            ref mCurrencyType);
        // GetCurrencyData has just replaced the None/0 defaults through ref, so the icon and
        // amount use the exchange currency.
        if (CurrencySp != null)
        {
            UEUITools.SetSpriteName(CurrencySp,
                UECommonAward.GetCommonItemIcon(mCurrencyType, mCurrencyId));
        }

        RefreshCurrency();

        // 规则
        if (HelpBtn != null)
        {
            HelpBtn.SetOnClickCallback(HelpBtnOnClick);
        }
    }

    protected override void ChangeWelfareType()
    {
        if (mWelfare != null && mWelfare.GetWelfareType() == UEWelfare.WelfareType.WELFARE_RETURNHONOR)
        {
            mWelfareReturnHonor = mWelfare as UEWelfareReturnHonor;
        }
    }

    /// <summary>
    ///  帮助按钮 -- 点击
    /// </summary>
    private void HelpBtnOnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgWelfareReturnHonorHelp>();
    }

    private void RefreshCurrency()
    {
        if (CurrencyNum != null)
        {
            // The owned amount is read fresh on every call, not cached.
            CurrencyNum.text = UECommonAward.GetCommonItemNum(mCurrencyType, mCurrencyId).ToString();
        }
    }

    private void AwardCellCreate(DlgGridCell cell, int index)
    {
        // Cells of any other type are left unfilled.
        DlgWelfareReturnHonorCell retCell = cell as DlgWelfareReturnHonorCell;
        if (retCell != null)
        {
            retCell.InitUiData(mReturnHonorLst[index]);
        }
    }

    public void RefreshHonorInfo()
    {
        RefreshCurrency();
        if (ScrollView != null)
        {
            // Walks the cells already created, so the entry data set by InitUiData is kept and
            // only buy times and affordability are read again.
            List<DlgGridCell> lstCell = ScrollView.GetCellList();
            foreach (DlgGridCell cell in lstCell)
            {
                DlgWelfareReturnHonorCell returnHonorCell = cell as DlgWelfareReturnHonorCell;
                if (returnHonorCell != null)
                {
                    returnHonorCell.RefreshBuyInfo();
                }
            }
        }
    }
}
