using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Buying a house at the home auction: the house (its config) in its world and the price the
/// host pays (the base price of a free house, 110% of the bid on one in auction); the buy button
/// bids that price.
/// </summary>
public class DlgHomeAuctionBuy : DlgPanel
{
    public UILabel _houseLabel;
    public UILabel _priceLabel;
    public DlgButton _buyBtn;

    private HOME_CONFIG mHomeConfig;
    private int mWorldId;
    private int mPrice;

    public HOME_CONFIG HomeConfig
    {
        get { return mHomeConfig; }
    }

    public int WorldId
    {
        get { return mWorldId; }
    }

    public int Price
    {
        get { return mPrice; }
    }

    public override void OnInit()
    {
        base.OnInit();
        if (_buyBtn != null)
        {
            _buyBtn.SetOnClickCallback(OnBuyClick);
        }
    }

    private void OnBuyClick()
    {
        if (mHomeConfig != null)
        {
            UEC2SCmd.HomeAuction(mWorldId, mHomeConfig.house_id, mPrice);
        }
        Close();
    }

    public void SetInfo(HOME_CONFIG homeconfig, object world_id)
    {
        mHomeConfig = homeconfig;
        mWorldId = world_id is int ? (int)world_id : 0;
        if (_houseLabel != null && homeconfig != null)
        {
            _houseLabel.text = UEGlobal.GetDataMan().GetTextByID((uint)homeconfig.house_id_name) + " " + mWorldId;
        }
    }

    public void SetPrice(int auction_base_price)
    {
        mPrice = auction_base_price;
        if (_priceLabel != null)
        {
            _priceLabel.text = auction_base_price.ToString();
        }
    }
}
