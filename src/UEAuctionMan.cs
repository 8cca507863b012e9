using System.Collections.Generic;
using GNET.Common;
using GNET.Rpcdata;

/// <summary>
/// The host's auctions as the auction replies give them: the page of the auction list browsed,
/// the items the host put up with the auction's mails (the self shop), and whether one has been
/// sold since the player last looked (the red point of the auction button).
/// </summary>
public class UEAuctionMan
{
    private List<AuctionInfo> mMyAuctions = new List<AuctionInfo>();
    private List<AuctionDetail> mList = new List<AuctionDetail>();
    private List<Mail> mAuctionMails = new List<Mail>();

    /// <summary>An auction of the host was sold (AuctionNotify); cleared when the player looks.</summary>
    public bool HaveSoldAuction { get; set; }

    /// <summary>Index of the first auction of the page browsed, and how many the list holds.</summary>
    public uint ListBegin { get; private set; }
    public uint ListTotal { get; private set; }

    public List<AuctionInfo> GetMyAuctions()
    {
        return mMyAuctions;
    }

    public List<AuctionDetail> GetAuctionList()
    {
        return mList;
    }

    public List<Mail> GetAuctionMails()
    {
        return mAuctionMails;
    }

    public void AddMyAuction(AuctionInfo info)
    {
        if (info == null)
        {
            return;
        }
        mMyAuctions.RemoveAll(a => a.auction_id == info.auction_id);
        mMyAuctions.Add(info);
        RefreshDialog();
    }

    public void RemoveMyAuction(long auctionId)
    {
        mMyAuctions.RemoveAll(a => a.auction_id == auctionId);
        RefreshDialog();
    }

    /// <summary>Puts count of the item of that template up for sale at a price.</summary>
    public void RequestOpen(uint itemId, int count, long price)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null || count <= 0 || price <= 0)
        {
            return;
        }
        GNET.AuctionOpen cm = new GNET.AuctionOpen();
        cm.roleid = session.CharacterID;
        cm.uclient_sid = 0;
        cm.info.seller_id = session.CharacterID;
        cm.info.seller_name = new Octets(UEGlobal.GetHostPlayerName() ?? string.Empty);
        cm.info.item_id = (int)itemId;
        cm.info.count = count;
        cm.info.price = price;
        session.SendNetData(cm);
    }

    /// <summary>Part of the name the auctions listed have (empty for all).</summary>
    public string NameFilter { get; set; }

    /// <summary>A page of the auction list, from its first index (by the name filter, default order).</summary>
    public void RequestAuctionList(uint begin)
    {
        GNET.AuctionListWithFilters cm = new GNET.AuctionListWithFilters();
        cm.roleid = UEGlobal.GetHostPlayerID();
        cm.begin = begin;
        cm.filter_namesubstr = Octets.wrap(NameFilter, "UTF8");
        UEC2SDlv.AuctionGetListWithFilters(cm);
    }

    /// <summary>The host's own auctions and the auction's mails.</summary>
    public void RequestSelfShop()
    {
        UEC2SDlv.AuctionOpenSelfShop();
    }

    /// <summary>Bids (buys at its price) the auction of that id.</summary>
    public void RequestBid(long auctionId)
    {
        UESession session = UEGlobal.GetSession();
        if (session == null)
        {
            return;
        }
        GNET.AuctionBid cm = new GNET.AuctionBid();
        cm.roleid = session.CharacterID;
        cm.uclient_sid = 0;
        cm.auction_id = (uint)auctionId;
        session.SendNetData(cm);
    }

    public void SetAuctionList(uint begin, uint total, RpcDataVector<AuctionDetail> details)
    {
        ListBegin = begin;
        ListTotal = total;
        mList.Clear();
        if (details != null)
        {
            mList.AddRange(details);
        }
        RefreshDialog();
    }

    public void SetSelfShop(RpcDataVector<AuctionDetail> details, RpcDataVector<Mail> mails)
    {
        mMyAuctions.Clear();
        if (details != null)
        {
            for (int i = 0; i < details.Count; i++)
            {
                AddMyAuction(details[i].info);
            }
        }
        mAuctionMails.Clear();
        if (mails != null)
        {
            mAuctionMails.AddRange(mails);
        }
        RefreshDialog();
    }

    /// <summary>An auction bought is gone from the page shown.</summary>
    public void OnBid(AuctionInfo info)
    {
        if (info != null)
        {
            mList.RemoveAll(d => d.info != null && d.info.auction_id == info.auction_id);
        }
        RefreshDialog();
    }

    private static void RefreshDialog()
    {
        DlgAuctionMain dlg = UEGlobal.GetUIMan().GetDialog<DlgAuctionMain>();
        if (dlg != null && dlg.IsShow())
        {
            dlg.Refresh();
        }
    }
}
