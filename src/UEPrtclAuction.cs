/*
 * Turns auction server replies into changes on the host's auction manager. Each reply handler
 * casts the protocol to its reply type, fetches the manager from UEGlobal, and acts only when
 * CheckRet passes and the manager exists. Every handler returns 0 whatever the outcome.
 * RegisterPrtclPlatform has to be called on a handler before these replies reach the methods here.
 */
using GNET;

/// <summary>
/// Auction house replies: the host's own auctions kept in UEAuctionMan, the sold notice, and the
/// failures told to the player.
/// </summary>
public static class UEPrtclAuction
{
    /// <summary>
    /// A nonzero retcode goes to UEGlobal.NotifyNetError as a NET_ERROR and makes the caller skip
    /// its update; only 0 counts as success.
    /// </summary>
    private static bool CheckRet(uint retcode)
    {
        if (retcode != 0)
        {
            UEGlobal.NotifyNetError((NET_ERROR)retcode);
            return false;
        }
        return true;
    }

    private static int On_AuctionOpen_Re(Protocol protocol)
    {
        AuctionOpen_Re re = (AuctionOpen_Re)protocol;
        UEAuctionMan man = UEGlobal.GetAuctionMan();
        // CheckRet is evaluated first, so a failed reply still reports its error when the manager
        // is missing; a success without auction_detail changes nothing.
        if (CheckRet(re.retcode) && man != null && re.auction_detail != null)
        {
            man.AddMyAuction(re.auction_detail.info);
        }
        return 0;
    }

    private static int On_AuctionClose_Re(Protocol protocol)
    {
        AuctionClose_Re re = (AuctionClose_Re)protocol;
        UEAuctionMan man = UEGlobal.GetAuctionMan();
        if (CheckRet(re.retcode) && man != null)
        {
            man.RemoveMyAuction(re.auction_id);
        }
        return 0;
    }

    private static int On_AuctionBid_Re(Protocol protocol)
    {
        AuctionBid_Re re = (AuctionBid_Re)protocol;
        UEAuctionMan man = UEGlobal.GetAuctionMan();
        if (CheckRet(re.retcode) && man != null)
        {
            man.OnBid(re.info);
        }
        return 0;
    }

    private static int On_AuctionListWithFilters_Re(Protocol protocol)
    {
        AuctionListWithFilters_Re re = (AuctionListWithFilters_Re)protocol;
        UEAuctionMan man = UEGlobal.GetAuctionMan();
        if (CheckRet(re.retcode) && man != null)
        {
            // The page's begin and total go along with its details just as they arrived.
            man.SetAuctionList(re.begin, re.total, re.auction_details);
        }
        return 0;
    }

    private static int On_AuctionOpenSelfShop_Re(Protocol protocol)
    {
        AuctionOpenSelfShop_Re re = (AuctionOpenSelfShop_Re)protocol;
        UEAuctionMan man = UEGlobal.GetAuctionMan();
        if (CheckRet(re.retcode) && man != null)
        {
            man.SetSelfShop(re.auction_details, re.auction_mails);
        }
        return 0;
    }

    /// <summary>
    /// AuctionNotify carries no retcode; it only raises HaveSoldAuction, and nothing in this class
    /// lowers it again.
    /// </summary>
    private static int On_AuctionNotify(Protocol protocol)
    {
        UEAuctionMan man = UEGlobal.GetAuctionMan();
        if (man != null)
        {
            man.HaveSoldAuction = true;
        }
        return 0;
    }

    /// <summary>
    /// A null handler is ignored; otherwise six reply types are each bound to their own method.
    /// </summary>
    public static void RegisterPrtclPlatform(ProtocolHandler handler)
    {
        if (handler == null)
        {
            return;
        }
        handler.RegisterHandler(AuctionOpen_Re.PROTOCOL_TYPE, new HandlerStub(On_AuctionOpen_Re));
        handler.RegisterHandler(AuctionClose_Re.PROTOCOL_TYPE, new HandlerStub(On_AuctionClose_Re));
        handler.RegisterHandler(AuctionBid_Re.PROTOCOL_TYPE, new HandlerStub(On_AuctionBid_Re));
        handler.RegisterHandler(AuctionNotify.PROTOCOL_TYPE, new HandlerStub(On_AuctionNotify));
        handler.RegisterHandler(AuctionListWithFilters_Re.PROTOCOL_TYPE, new HandlerStub(On_AuctionListWithFilters_Re));
        handler.RegisterHandler(AuctionOpenSelfShop_Re.PROTOCOL_TYPE, new HandlerStub(On_AuctionOpenSelfShop_Re));
    }
}
