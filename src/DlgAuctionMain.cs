using System;
using System.Collections.Generic;
using UnityEngine;
using GNET.Rpcdata;

/// <summary>
/// The auction house: a buy tab with the page of auctions on sale (choosing one bids for it) and
/// a sell tab with the host's own auctions (its red point shows a sale; choosing one takes it
/// off sale, the sell button opens the items to put up); the search button looks for a name.
/// </summary>
public class DlgAuctionMain : DlgPanel
{
    public const int TAB_BUY = 0;
    public const int TAB_SELL = 1;

    public DlgTabView TabView;
    public DlgScrollView _auctionList;
    public DlgButton _sellBtn;
    public DlgButton _searchBtn;

    private int mCurTab = TAB_BUY;
    private List<AuctionInfo> mShown = new List<AuctionInfo>();

    public override void OnInit()
    {
        base.OnInit();
        if (TabView != null)
        {
            TabView.Init(new string[] { UEGlobal.GetString("AUCTION_TAB_BUY"), UEGlobal.GetString("AUCTION_TAB_SELL") }, OnSelectTab);
        }
        if (_searchBtn != null)
        {
            _searchBtn.SetOnClickCallback(() => UEGlobal.GetUIMan().OpenDialog<DlgAuctionSearch>(false));
        }
        if (_sellBtn != null)
        {
            _sellBtn.SetOnClickCallback(() => UEGlobal.GetUIMan().OpenDialog<DlgAuctionSell>(false));
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        ShowTab(mCurTab);
    }

    /// <summary>The sell tab (to put an item up), or else the buy tab.</summary>
    public void SelectTabView(bool sellTab)
    {
        int tab = sellTab ? TAB_SELL : TAB_BUY;
        if (TabView != null && tab < TabView.GetCellCount())
        {
            TabView.SelectCell(tab, false);
        }
        ShowTab(tab);
    }

    private void OnSelectTab(DlgGridCell cell, int index)
    {
        ShowTab(index);
    }

    private void ShowTab(int tab)
    {
        mCurTab = tab;
        UEAuctionMan man = UEGlobal.GetAuctionMan();
        if (man != null)
        {
            if (tab == TAB_SELL)
            {
                man.HaveSoldAuction = false;
                man.RequestSelfShop();
            }
            else
            {
                man.RequestAuctionList(man.ListBegin);
            }
        }
        Refresh();
    }

    /// <summary>Shows what the manager holds for the tab shown.</summary>
    public void Refresh()
    {
        UEAuctionMan man = UEGlobal.GetAuctionMan();
        mShown = new List<AuctionInfo>();
        if (man != null)
        {
            if (mCurTab == TAB_SELL)
            {
                mShown.AddRange(man.GetMyAuctions());
            }
            else
            {
                List<AuctionDetail> list = man.GetAuctionList();
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].info != null)
                    {
                        mShown.Add(list[i].info);
                    }
                }
            }
        }
        if (_auctionList != null)
        {
            _auctionList.Init(mShown.Count, OnCreateCell, OnSelectCell);
            _auctionList.UpdateView();
        }
    }

    /// <summary>Bids for an auction on the buy tab; the host's own are not bought.</summary>
    public void Bid(int index)
    {
        UEAuctionMan man = UEGlobal.GetAuctionMan();
        if (man == null || mCurTab != TAB_BUY || index < 0 || index >= mShown.Count)
        {
            return;
        }
        if (mShown[index].seller_id == UEGlobal.GetHostPlayerID())
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("GENERAL_OP_FORBID"), DlgTipMan.MessageType.ERROR);
            return;
        }
        man.RequestBid(mShown[index].auction_id);
    }

    private void OnSelectCell(DlgGridCell cell, int index)
    {
        if (mCurTab == TAB_SELL)
        {
            if (index >= 0 && index < mShown.Count)
            {
                UEC2SDlv.AucionClose((uint)mShown[index].auction_id);
            }
            return;
        }
        Bid(index);
    }

    private void OnCreateCell(DlgGridCell cell, int index)
    {
        if (index < 0 || index >= mShown.Count)
        {
            return;
        }
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        if (label != null)
        {
            AuctionInfo info = mShown[index];
            label.text = UEDataUtil.UnmarshalString(info.seller_name) + " " + info.count + " " + info.price;
        }
    }
}
