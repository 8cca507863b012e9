using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Auction search: the auctions whose item name holds the text typed in are listed from the first.
/// </summary>
public class DlgAuctionSearch : DlgPanel
{
    public UIInput _nameInput;
    public DlgButton _searchBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (_searchBtn != null)
        {
            _searchBtn.SetOnClickCallback(OnSearchClick);
        }
    }

    private void OnSearchClick()
    {
        UEAuctionMan man = UEGlobal.GetAuctionMan();
        if (man != null && _nameInput != null)
        {
            man.NameFilter = _nameInput.value;
            man.RequestAuctionList(0);
        }
        Close();
    }
}
