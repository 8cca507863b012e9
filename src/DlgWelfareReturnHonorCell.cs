/*
 * One return-honor entry that can be bought. InitUiData stores the price and currency and builds
 * the award data from award_id. It then filters the awards by the host player's profession into a
 * grid and calls RefreshBuyInfo. RefreshBuyInfo shows the remaining buy times and enables the buy
 * button only when purchases remain and the currency covers the price. The buy button checks both
 * conditions again before sending BuyReturnHonor with the entry id.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgWelfareReturnHonorCell : DlgGridCell
{
    public UILabel Title = null;

    public DlgGridView AwardView = null;

    public UILabel CurrencyLabel = null;
    public UISprite CurrencySp = null;

    public UILabel BuyTimeLabel = null;
    public DlgButton BuyBtn = null;

    private UIDataReturnHonor mUIData = null;
    private UEWelfare.AwardData mAwardData = null;
    private List<UEWelfare.Award> mAwardLst = null;

    /// <summary>
    /// Set by RefreshBuyInfo and read by BuyBtnOnClick, so a click uses the count from the last
    /// refresh.
    /// </summary>
    private int mBuyTimes = 0;

    // 所需货币信息
    private AwardType mCurrencyType = AwardType.None;
    private int mCurrencyId = 0;
    private int mCurrencyNum = 0;

    public override void OnInit()
    {
        base.OnInit();

        if (BuyBtn != null)
        {
            BuyBtn.SetOnClickCallback(BuyBtnOnClick);
        }
    }

    public void InitUiData(UIDataReturnHonor uidata)
    {
        mUIData = uidata;

        mCurrencyNum = uidata.price;
        mCurrencyId = uidata.currency_id;
        mCurrencyType = UEWelfareReturnHonor.GetCurrenyType(uidata.currency_type);

        mAwardData = new UEWelfare.AwardData();
        mAwardData.InitAward(uidata.award_id);

        if (Title != null)
        {
            Title.text = mUIData.name;
        }

        if (CurrencyLabel != null)
        {
            CurrencyLabel.text = uidata.price.ToString();
        }

        if (CurrencySp != null)
        {
            UEUITools.SetSpriteName(CurrencySp,
                                    UECommonAward.GetCommonItemIcon(mCurrencyType, mCurrencyId));
        }

        // 获取职业
        int prof = 0;
        // Profession stays 0 when there is no host player, and GetProfAwards receives that 0.
        UEHostPlayer player = UEGlobal.GetHostPlayer();
        if (player != null)
        {
            prof = player.Profession;
        }

        mAwardLst = mAwardData.GetProfAwards(prof);
        if (AwardView != null)
        {
            AwardView.Init(mAwardLst.Count,
                           AwardCellCreate,
                           AwardCellSelect);
            AwardView.UpdateView();
        }

        RefreshBuyInfo();
    }

    private void AwardCellCreate(DlgGridCell cell, int index)
    {
        DlgAwardCell awardCell = cell as DlgAwardCell;
        if (awardCell != null)
        {
            UEWelfare.Award award = mAwardLst[index];
            AwardType type = award.GetAwardType();
            if (AwardType.Item == type)
            {
                // Only item awards pass their id, cast to uint; other types are shown by type and
                // amount alone.
                awardCell.InitAward(type, award.awardAmount, (uint)award.awardID);
            }
            else
            {
                awardCell.InitAward(type, award.awardAmount);
            }
        }
    }

    private void AwardCellSelect(DlgGridCell cell, int index)
    {
        UEWelfare.Award award = mAwardLst[index];
        // Clicking a non-item award does nothing.
        if (award.GetAwardType() == AwardType.Item)
        {
            UIUtility.ShowIvtrItemHover((uint)award.awardID, DlgEquipHover.From.Other);
        }
    }

    public void RefreshBuyInfo()
    {
        // Reset first, so a missing welfare manager leaves zero buy times and a disabled button.
        mBuyTimes = 0;

        if (mUIData == null)
        {
            return;
        }

        bool bEnable = true;
        // 购买次数
        UEWelfareMan welfareMan = UEGlobal.GetWelfareMan();
        if (welfareMan != null)
        {
            mBuyTimes = welfareMan.GetReturnHonorLeftBuyTimes(mUIData.id);
        }

        if (BuyTimeLabel != null)
        {
            BuyTimeLabel.text = string.Format(UEGlobal.GetString("RETURN_HONOR_LEFT_TIME"), mBuyTimes);
        }

        // 货币数目
        long lCurrencyNum = UECommonAward.GetCommonItemNum(mCurrencyType, mCurrencyId);
        // For example, a price of 100 with 80 owned, or 0 buy times left, disables the button.
        if (mBuyTimes <= 0 || lCurrencyNum < mCurrencyNum)
        {
            bEnable = false;
        }

        if (BuyBtn != null)
        {
            BuyBtn.SetEnable(bEnable, !bEnable);
        }
    }

    private void BuyBtnOnClick()
    {
        if (mBuyTimes <= 0)
        {
            return;
        }

        // Currency is read again at click time, while buy times come from the cached field.
        long lCurrencyNum = UECommonAward.GetCommonItemNum(mCurrencyType, mCurrencyId);
        if (lCurrencyNum < mCurrencyNum)
        {
            return;
        }

        // Only the entry id is sent; the price is not part of the request.
        UEC2SCmd.BuyReturnHonor(mUIData.id);
    }
}
