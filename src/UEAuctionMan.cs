using System.Collections.Generic;
using GNET.Rpcdata;

/// <summary>
/// The host's auctions as the auction replies give them: the items the host put up, and whether
/// one has been sold since the player last looked (the red point of the auction button).
/// </summary>
public class UEAuctionMan
{
    private List<AuctionInfo> mMyAuctions = new List<AuctionInfo>();

    /// <summary>An auction of the host was sold (AuctionNotify); cleared when the player looks.</summary>
    public bool HaveSoldAuction { get; set; }

    public List<AuctionInfo> GetMyAuctions()
    {
        return mMyAuctions;
    }

    public void AddMyAuction(AuctionInfo info)
    {
        if (info == null)
        {
            return;
        }
        RemoveMyAuction(info.auction_id);
        mMyAuctions.Add(info);
    }

    public void RemoveMyAuction(long auctionId)
    {
        mMyAuctions.RemoveAll(a => a.auction_id == auctionId);
    }
}
