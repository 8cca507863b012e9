/*
 * Each time the tab shows, Refresh takes the buy list from the furniture manager and writes its
 * entry count and total price to the labels. The buy button then sends the list kept from the last
 * Refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The home's shopping cart (tab of DlgShoppingCartMain): the previewed pieces bought in one go,
/// their count and price, and the button that buys them (BUY_FURNITURE_RE answers).
/// </summary>
public class DlgHomeShoppingCart : DlgPanel
{
    public UILabel CountLabel;
    public UILabel PriceLabel;
    public DlgButton BuyBtn;

    /// <summary>
    /// Holds the list from the last Refresh; OnBuyClick sends exactly this list.
    /// </summary>
    private List<UEGSC2SBuyFurniture.BuyInfo> mBuyInfos = new List<UEGSC2SBuyFurniture.BuyInfo>();

    public override void OnInit()
    {
        base.OnInit();
        if (BuyBtn != null)
        {
            BuyBtn.SetOnClickCallback(OnBuyClick);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        Refresh();
    }

    public void Refresh()
    {
        UEHomeFurnitureMan furnitureMan = UEGlobal.GetFurnitureMan();
        List<int> previews;
        // Without a furniture manager the cart is empty, so the count and price show 0.
        mBuyInfos = furnitureMan != null ? furnitureMan.GetBuyAllCmdInfo(out previews) : new List<UEGSC2SBuyFurniture.BuyInfo>();
        int price = 0;
        DataMan data = UEGlobal.GetDataMan();
        // The price is summed once per entry from its FURNITURE_CONFIG; two entries priced 100 and
        // 250 show 350. An entry with no config adds nothing, and with no data manager the total
        // stays 0.
        for (int i = 0; i < mBuyInfos.Count && data != null; i++)
        {
            DATA_TYPE dt;
            FURNITURE_CONFIG config = data.GetData((uint)mBuyInfos[i].tid, ID_SPACE.ID_SPACE_CONFIG, out dt) as FURNITURE_CONFIG;
            if (config != null)
            {
                price += config.price;
            }
        }
        if (CountLabel != null)
        {
            CountLabel.text = mBuyInfos.Count.ToString();
        }
        if (PriceLabel != null)
        {
            PriceLabel.text = price.ToString();
        }
    }

    private void OnBuyClick()
    {
        // An empty list shows a notice and sends no request.
        if (mBuyInfos.Count == 0)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("HOME_SHOPPINGCART_EMPTY"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEC2SCmd.BuyFurniture(0, mBuyInfos);
    }
}
