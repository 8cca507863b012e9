/*
 * Quantity dialog for buying an item with cash or bound cash. InitData looks up the item's cost
 * type and unit price. UpdateUI, run from Tick about twice a second, shows the balances and
 * recomputes the total, and the confirm button checks funds and pack room before asking for
 * confirmation. CallbackBuy rechecks funds against the total captured when the popup opened, then
 * sends the fast-shopping request.
 */
using UnityEngine;

public class DlgGeneralItemBuy : DlgItemCountSetBase
{
    public UILabel _unboundCash;
    public UILabel _boundCash;
    public UILabel _money;
    public UILabel _vital;

    public UILabel _costAmount;
    public UISprite _costIcon;

    UEItemPriceConf.CostType mCostType;
    /// <summary>
    /// Recomputed in UpdateUI as ItemCount times mPrice; ClickSureBtn reads it, so it reflects the
    /// count as of the last UI update.
    /// </summary>
    int mCostCount; // 花费的任意币数量
    int mPrice;   //单价

    UEItemPriceConf mPriceConf;

    UECounter mCntFreshInfo;

    public override void OnInit()
    {
        base.OnInit();

        mCntFreshInfo = new UECounter();
        mCntFreshInfo.period = 10000;
        mCntFreshInfo.Reset(false);
    }

    public override void InitData(uint id, int maxValue = -1)
    {
        base.InitData(id);
        mPriceConf = UEGlobal.GetItemPriceConf();
        if (mPriceConf != null)
        {
            mCostType = mPriceConf.GetCostType((int)id);
            mPrice = mPriceConf.GetPrice((int)id);
        }

        // Without a positive unit price the dialog closes.
        if (mPrice <= 0)
        {
            Close();
        }
    }

    protected override void ClickSureBtn()
    {
        base.ClickSureBtn();

        UEHostTreasure hostTreasure = UEGlobal.GetHostTreasure();
        if (hostTreasure == null)
        {
            return;
        }

        if (UEGlobal.GetHostPackSet() == null)
        {
            // 空包裹
            return;
        }

        // An INVALID cost type stops the purchase silently.
        if (mCostType == UEItemPriceConf.CostType.INVALID)
        {
            return;
        }

        long tipCash = 0;
        // CheckCash gets the total, a flag set for bound-cash pricing, and true; only a true
        // result leads on to the pack-room check.
        if (hostTreasure.CheckCash(mCostCount, ref tipCash, mCostType == UEItemPriceConf.CostType.BIND_CASH, true))
        {
            int needNum = 0;
            int hostNum = 0;
            int guildNum = 0;
            UEHostPackSet hostPackSet = UEGlobal.GetHostPackSet();
            if (hostPackSet != null)
            {
                // The free slots needed in each of the three packs depend on which pack the item
                // goes to. An unrecognized pack, or no pack set, requires one slot in each.
                switch (hostPackSet.GetPackType(mItemTid))
                {
                    case IVTR_TYPE.IVTR_EQUIP_PACK:
                        needNum = 0;
                        hostNum = 1;
                        guildNum = 0;
                        break;
                    case IVTR_TYPE.IVTR_MINION_PACK:
                        needNum = 0;
                        hostNum = 0;
                        guildNum = 1;
                        break;
                    case IVTR_TYPE.IVTR_NORMAL_PACK:
                        needNum = 1;
                        hostNum = 0;
                        guildNum = 0;
                        break;
                    default:
                        needNum = 1;
                        hostNum = 1;
                        guildNum = 1;
                        break;
                }
            }
            else
            {
                needNum = 1;
                hostNum = 1;
                guildNum = 1;
            }

            if (UEGlobal.GetHostPackSet().CheckPackRoom(needNum, hostNum, guildNum))
            {
                string str = null;
                //花费任意币
                if (mCostType == UEItemPriceConf.CostType.BIND_CASH)
                {
                    str = UEGlobal.GetString("CONFIRM_BUY_ITEM_BIND_CASH");
                }
                else if (mCostType == UEItemPriceConf.CostType.CASH)
                {
                    str = UEGlobal.GetString("CONFIRM_BUY_ITEM_CASH");
                }
                if (ItemCount > 0 && mItemTid > 0)
                {
                    // The tid, count and total travel to CallbackBuy as info1, info2 and info3.
                    UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, string.Format(str, mCostCount), string.Empty, CallbackBuy, mItemTid, ItemCount, mCostCount);
                }
            }
        }
    }

    protected void CallbackBuy(DlgMsgBox.MB_BUTTON btn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (btn == DlgMsgBox.MB_BUTTON.OK)
        {
            UEHostTreasure hostTreasure = UEGlobal.GetHostTreasure();
            if (hostTreasure == null)
            {
                return;
            }

            int isBindCash = (int)info3;
            long tipCost = 0;
            // info3 is the total shown in the confirmation. It is checked again because the
            // balance may have changed while the box was open.
            if (hostTreasure.CheckCash(isBindCash, ref tipCost, mCostType == UEItemPriceConf.CostType.BIND_CASH, true))
            {
                UEC2SCmd.CmdFastShopping((uint)info1, (int)info2);
            }
        }
    }

    public void BuySucceed()
    {
        UEGlobal.ShowNotify(UEGlobal.GetString("BUY_SUCCEED"), DlgTipMan.MessageType.ERROR);
    }

    protected override void Tick()
    {
        base.Tick();
        if (mCntFreshInfo != null)
        {
            // Frame time is converted to milliseconds, so the UI refreshes once more than 500 ms
            // have accumulated.
            int deltaTime = (int)(Time.deltaTime * 1000);
            mCntFreshInfo.IncCounter((uint)deltaTime);
            if (mCntFreshInfo.counter > 500)
            {
                UpdateUI();
                mCntFreshInfo.Reset(false);
            }
        }
    }

    protected override void UpdateUI()
    {
        base.UpdateUI();
        UEHostTreasure hostTreasure = UEGlobal.GetHostTreasure();
        if (null == hostTreasure)
            return;

        if (_boundCash != null)
        {
            _boundCash.text = hostTreasure.GetBindCashStr();
        }
           
        if (_unboundCash != null)
        {
            _unboundCash.text = hostTreasure.GetCashStr();
        }

        if (_money != null)
        {
            _money.text = hostTreasure.GetMoneyStr();
        }

        if (_vital != null)
        {
            _vital.text = hostTreasure.GetVitalStr(true);
        }

        if (_costIcon != null)
        {
            string iconStr = null;
            if (mCostType == UEItemPriceConf.CostType.CASH)
            {
                iconStr = "common_ico_diamond_gold";
            }
            else if (mCostType == UEItemPriceConf.CostType.BIND_CASH)
            {
                // Bound-cash prices show the blue icon only while the player holds bound cash;
                // otherwise the gold icon is shown.
                iconStr = hostTreasure.BindCash > 0 ? "common_ico_diamond_blue" : "common_ico_diamond_gold";
            }
            UEUITools.SetSpriteName(_costIcon, iconStr);
        }

        // Example: 3 items at a unit price of 20 give 60; both factors are int, so the product is
        // int.
        mCostCount = ItemCount * mPrice;

        if (_costAmount != null)
        {
            _costAmount.text = mCostCount.ToString();
        }
    }

    public override void OperateCall(string str)
    {
        base.OperateCall(str);
        // The string must be a decimal item tid; uint.Parse throws on anything else.
        uint tid = uint.Parse(str);

        this.InitData(tid);

    }
}
