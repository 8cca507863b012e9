/*
 * Fills one VIP gift row: it shows one of three state objects, the original and sale prices, a
 * title, and up to five reward cells from the batch award whose id matches. mCellIndex maps the
 * row to config level mCellIndex+1, and the buy button uses that level to check cash and send the
 * purchase, with a confirm box first when a function switch is on.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgVipGiftCell : DlgGridCell
{
    public UILabel TitleLabel;
    public UISprite ItemSprite;
    public GameObject UnReachObj;
    public GameObject BuyObj;
    public GameObject FinishObj;
    public DlgGridView GridView;
    public DlgButton BuyGiftBtn;
    public UILabel PriceLabel;
    public UILabel PriceOnSaleLabel;
    private List<AwardData> mAwardList = new List<AwardData>();

    private UEHostVip mVip = null;
    private int mCellIndex;  
    /// <summary>
    /// One reward entry; OnCreateAwardCell treats id -2 as money, -1 as bound cash and positive ids
    /// as items.
    /// </summary>
    public class AwardData
    {
        public int id;
        public int num;
    }
    
    public void Init(int id, int index, DlgVIPGift.CellState state)
    {
        mAwardList.Clear();
        // Stored before the early returns, so the buy button targets this row's level even when
        // the rest of Init stops early.
        mCellIndex = index;
        if (UEGlobal.GetHostUser() == null)
            return;
        mVip = UEGlobal.GetHostUser().VipInfo;
        if (mVip == null)
            return;

        // For each of the three known states, exactly one of the three objects is left active.
        if (state == DlgVIPGift.CellState.State_Buy)
        {
            UnReachObj.SetActive(false);
            BuyObj.SetActive(true);
            FinishObj.SetActive(false);
        }
        else if (state == DlgVIPGift.CellState.State_Done)
        {
            UnReachObj.SetActive(false);
            BuyObj.SetActive(false);
            FinishObj.SetActive(true);
        } 
        else if (state == DlgVIPGift.CellState.State_Todo)
        {
            UnReachObj.SetActive(true);
            BuyObj.SetActive(false);
            FinishObj.SetActive(false);
        }

        VIP_CONFIG conf = UEDataUtil.GetVipConfig();
        if (conf == null)
            return;
        if (PriceLabel != null)
        {
            // Row index 0 reads config level 1, matching the parent list, which skips level 0.
            PriceLabel.text = conf.level_conf[mCellIndex + 1].award_gift_original_price.ToString();
        }

        if (PriceOnSaleLabel != null)
        {            
            PriceOnSaleLabel.text = conf.level_conf[mCellIndex + 1].award_gift_price.ToString();
        }

        UIDataBatchAward awardData = new UIDataBatchAward();
        List<UIDataBatchAward> awardList = UIDataUtil.GetLstBatchAward();
        for (int i = 0; i < awardList.Count; ++i)
        {
            if (awardList[i].id == id)
            {
                awardData = awardList[i];
                break;
            }
        }

        if (awardData != null)
        {
            // At most the first five entries are read, and entries with id 0 or a non-positive
            // amount are dropped, so seven entries with a zero id at position 2 give four rewards.
            int realMount = 5;
            if (awardData.awards.Count < realMount)
            {
                realMount = awardData.awards.Count;        
            }

            for (int j = 0; j < realMount; ++j)
            {
                if (awardData.awards[j].awardId != 0 && awardData.awards[j].mount > 0)
                {
                    AwardData data = new AwardData();
                    data.id = awardData.awards[j].awardId;
                    data.num = awardData.awards[j].mount;
                    mAwardList.Add(data);
                }
            }
            
            if (TitleLabel != null)
            {
                TitleLabel.text = awardData.name;
            }
        }

        if (GridView != null)
        {
            GridView.Init(mAwardList.Count, OnCreateAwardCell);
            GridView.UpdateView();
        }

        if (BuyGiftBtn != null)
        {
            BuyGiftBtn.SetOnClickCallback(OnBuyGiftClick);
        }
    }

    public void OnCreateAwardCell(DlgGridCell item, int index)
    {
        DlgAwardCell cell = item.GetComponent<DlgAwardCell>();
        if (cell != null && mAwardList[index] != null)
        {
            AwardType type = AwardType.None;
            if (mAwardList[index].id == -2)
            {
                type = AwardType.Money;
            }
            else if (mAwardList[index].id == -1)
            {
                type = AwardType.BindCash;
            }
            else if (mAwardList[index].id > 0)
            {
                type = AwardType.Item;
            }
            // Negative ids wrap when cast to uint, so -1 becomes 4294967295 and -2 becomes
            // 4294967294.
            cell.InitAward(type, mAwardList[index].num, (uint)(mAwardList[index].id));
        }
    }

    public void OnBuyGiftClick()
    {
        UEHostTreasure hostTreasure = UEGlobal.GetHostTreasure();
        if (hostTreasure == null)
            return;
        VIP_CONFIG conf = UEDataUtil.GetVipConfig();
        if (conf == null)
            return;

        long cost = 0;

        // The sale price, not the original price, is checked and charged, and a shortfall shows a
        // notice and stops here.
        if (!hostTreasure.CheckCash(conf.level_conf[mCellIndex + 1].award_gift_price,ref cost, true))
        {            
            UEGlobal.ShowNotify(UEGlobal.GetString("VIPGIFT_LACK_MONEY"), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_CASHPAY_DOUBLECHECK))
        {
            string str = string.Format(UEGlobal.GetString("VIPGIFT_CASH_PAY_CONFIRM"), conf.level_conf[mCellIndex + 1].award_gift_price);
            // The level byte travels as info1 and is cast back inside the callback, and nothing is
            // sent on Cancel.
            UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.OK_CANCEL, str, "", delegate(DlgMsgBox.MB_BUTTON witchbth, object info1, object info2, object info3)
            {
                if (witchbth == DlgMsgBox.MB_BUTTON.OK)
                {
                    UEC2SCmd.BuyVipGift((byte)info1);
                }
            }, (byte)(mCellIndex + 1));
        }
        else
        {
            // The level is sent as a byte, so row 0 buys level 1.
            UEC2SCmd.BuyVipGift((byte)(mCellIndex + 1));
        }
        
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mAwardList = null;
    }
}
