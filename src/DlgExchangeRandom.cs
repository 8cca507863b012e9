using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The random shop (second tab of DlgExchangeMain): today's goods as the server last sent them
/// (UEExchangeRandomMan), the time they change by themselves and a button that asks for new ones.
/// </summary>
public class DlgExchangeRandom : DlgPanel
{
    public DlgGridView ItemView;
    public UILabel RefreshTimeLabel;
    public UILabel GoodsCountLabel;
    public DlgButton RefreshBtn;

    private List<ITEM_EXCHANGE_CONFIG> mGoods = new List<ITEM_EXCHANGE_CONFIG>();
    private UIDataExchange mStore;

    public override void OnInit()
    {
        base.OnInit();
        if (RefreshBtn != null)
        {
            RefreshBtn.SetOnClickCallback(OnRefreshClick);
        }
        // the goods are bought from the random store, whose id the client settings give
        mStore = new UIDataExchange();
        UEClientSpecialConf conf = UEGlobal.GetClientSpecialConf();
        mStore.shop_tid = conf != null ? conf.RandomStoreID : 0;
    }

    public override void OnShow()
    {
        base.OnShow();
        Refresh(true);
    }

    private void OnRefreshClick()
    {
        UEC2SCmd.RefreshRandomStore();
    }

    /// <summary>Shows the goods held now (rebuild: rebuilt; otherwise their costs checked again).</summary>
    public void Refresh(bool rebuild = false)
    {
        UEExchangeRandomMan man = UEGlobal.GetExchangeRandomMan();
        UEGSS2CRandomStoreData data = man != null ? man.StoreData : null;
        if (!rebuild)
        {
            DlgExchangeItem[] items = GetComponentsInChildren<DlgExchangeItem>(true);
            for (int i = 0; i < items.Length; i++)
            {
                items[i].Refresh();
            }
            return;
        }

        mGoods.Clear();
        DataMan dataMan = UEGlobal.GetDataMan();
        if (data != null && dataMan != null)
        {
            for (int i = 0; i < data.goods.Length; i++)
            {
                DATA_TYPE dt;
                ITEM_EXCHANGE_CONFIG config = dataMan.GetData((uint)data.goods[i].exchange_id, ID_SPACE.ID_SPACE_CONFIG, out dt) as ITEM_EXCHANGE_CONFIG;
                if (config != null && !data.goods[i].bought)
                {
                    mGoods.Add(config);
                }
            }
        }
        if (GoodsCountLabel != null)
        {
            GoodsCountLabel.text = mGoods.Count.ToString();
        }
        if (RefreshTimeLabel != null)
        {
            SyraTix game = UEGlobal.GetGame();
            RefreshTimeLabel.text = data != null && data.next_refresh_time > 0 && game != null
                ? game.GetServDateTime(data.next_refresh_time).ToString("HH:mm") : string.Empty;
        }
        if (ItemView != null)
        {
            ItemView.Init(mGoods.Count, OnCreateItem, null);
            ItemView.UpdateView();
        }
    }

    private void OnCreateItem(DlgGridCell cell, int index)
    {
        DlgExchangeItem item = cell.GetCellComponent<DlgExchangeItem>();
        if (item != null && index < mGoods.Count)
        {
            item.SetData(mStore, mGoods[index]);
        }
    }
}
