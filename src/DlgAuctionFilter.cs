using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The auction filter: when the mail list changes an auction mail may have come (a sale or a
/// return), so the self shop with the auction's mails is asked for again.
/// </summary>
public class DlgAuctionFilter : DlgPanel
{
    public void CheckAuctionMail()
    {
        UEAuctionMan man = UEGlobal.GetAuctionMan();
        if (man != null)
        {
            man.RequestSelfShop();
        }
    }
}
