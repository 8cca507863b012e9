using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The exchange shops (first tab of DlgExchangeMain): the shops of the UI data (Exchange rows)
/// and the goods of the one chosen, one DlgExchangeItem a good. A shop's goods are the exchange
/// configs with consecutive ids from its fromIndex on.
/// </summary>
public class DlgExchange : DlgPanel
{
    public DlgTabView ShopView;
    public DlgGridView ItemView;

    // the exchange id of the full-exp good, whose button the full-exp red point marks
    public int FullExpExChangeId;

    // shops stop their goods at the first id that is no exchange config, or at this many
    private const int MAX_SHOP_GOODS = 200;

    private List<UIDataExchange> mShops = new List<UIDataExchange>();
    private List<ITEM_EXCHANGE_CONFIG> mGoods = new List<ITEM_EXCHANGE_CONFIG>();
    private UIDataExchange mShop;

    public override void OnInit()
    {
        base.OnInit();
        mShops.Clear();
        List<UIDataExchange> rows = UEGlobal.GetUIDataMan().GetDataList<UIDataExchange>(UIDataType.Exchange);
        if (rows != null)
        {
            mShops.AddRange(rows);
        }
        if (ShopView != null)
        {
            string[] names = new string[mShops.Count];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = mShops[i].name;
            }
            ShopView.Init(names, OnSelectShop);
        }
        SelectShop(mShops.Count > 0 ? 0 : -1);
    }

    private void OnSelectShop(DlgGridCell cell, int index)
    {
        SelectShop(index);
    }

    private void SelectShop(int index)
    {
        mShop = index >= 0 && index < mShops.Count ? mShops[index] : null;
        mGoods = GetShopGoods(mShop);
        if (ItemView != null)
        {
            ItemView.Init(mGoods.Count, OnCreateItem, null);
            ItemView.UpdateView();
        }
    }

    /// <summary>The goods of a shop: exchange configs with ids from its fromIndex on, in order.</summary>
    private static List<ITEM_EXCHANGE_CONFIG> GetShopGoods(UIDataExchange shop)
    {
        List<ITEM_EXCHANGE_CONFIG> goods = new List<ITEM_EXCHANGE_CONFIG>();
        DataMan dataMan = UEGlobal.GetDataMan();
        if (shop == null || dataMan == null || shop.fromIndex <= 0)
            return goods;
        for (int i = 0; i < MAX_SHOP_GOODS; i++)
        {
            DATA_TYPE dt;
            ITEM_EXCHANGE_CONFIG config = dataMan.GetData((uint)(shop.fromIndex + i), ID_SPACE.ID_SPACE_CONFIG, out dt) as ITEM_EXCHANGE_CONFIG;
            if (config == null)
                break;
            goods.Add(config);
        }
        return goods;
    }

    private void OnCreateItem(DlgGridCell cell, int index)
    {
        DlgExchangeItem item = cell.GetCellComponent<DlgExchangeItem>();
        if (item != null && index < mGoods.Count)
        {
            item.SetData(mShop, mGoods[index]);
        }
    }

    /// <summary>The exchange button of a good of the shop shown, or null.</summary>
    public DlgButton GetShop(int exchangeId)
    {
        DlgExchangeItem item = FindItem(exchangeId);
        return item != null ? item.ExchangeBtn : null;
    }

    /// <summary>The goods shown check their costs and limits again (rebuild: the goods are rebuilt).</summary>
    public void Refresh(bool rebuild = false)
    {
        if (rebuild)
        {
            SelectShop(mShops.IndexOf(mShop));
            return;
        }
        DlgExchangeItem[] items = GetComponentsInChildren<DlgExchangeItem>(true);
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Refresh();
        }
    }

    private DlgExchangeItem FindItem(int exchangeId)
    {
        int index = mGoods.FindIndex(g => g.id == (uint)exchangeId);
        if (index < 0 || ItemView == null)
            return null;
        DlgGridCell cell = ItemView.GetCell(index);
        return cell != null ? cell.GetCellComponent<DlgExchangeItem>() : null;
    }
}
