using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's side of the home auction: the house the host holds (or bids for) and the houses of
/// the world with their state and owner, as the homeland manager holds them; the cancel button
/// takes back the bid for the host's house.
/// </summary>
public class DlgHomeAuctionFilterBuy : DlgPanel
{
    public UILabel _hostHouseLabel;
    public DlgScrollView _houseList;
    public DlgButton _cancelBidBtn;

    private List<UEGSS2CSyncHouseInfo.house_info> mHouses = new List<UEGSS2CSyncHouseInfo.house_info>();

    public override void OnInit()
    {
        base.OnInit();
        if (_cancelBidBtn != null)
        {
            _cancelBidBtn.SetOnClickCallback(OnCancelBidClick);
        }
    }

    private void OnCancelBidClick()
    {
        UEHomeLandMan man = UEGlobal.GetHomelandMan();
        UEHomeLandMan.HostHouseInfo bid = man != null ? (man.GetHostHomeInfo() ?? man.GetOnBidHouseInfo()) : null;
        if (bid != null)
        {
            UEC2SCmd.CancelHouseBid(bid.world_id, bid.house_id);
        }
    }

    public override void OnShow()
    {
        base.OnShow();
        ReFresh();
        // the host's house and decoration plans (UEGSS2CHomeInvertoryQueryRe answers)
        UEC2SCmd.HomeInventoryQuery();
    }

    public void SetHomeAllHouseData(UEGSS2CHomeGetAllHouseInfoRe cmd)
    {
        ReFresh();
    }

    public void SetHomeAllHouseData(UEGSS2CHomeInvertoryQueryRe cmd)
    {
        ReFresh();
    }

    public void ReFresh()
    {
        UEHomeLandMan man = UEGlobal.GetHomelandMan();
        mHouses = man != null ? new List<UEGSS2CSyncHouseInfo.house_info>(man.houseInfoList) : new List<UEGSS2CSyncHouseInfo.house_info>();
        if (_hostHouseLabel != null)
        {
            UEHomeLandMan.HostHouseInfo host = man != null ? (man.GetHostHomeInfo() ?? man.GetOnBidHouseInfo()) : null;
            _hostHouseLabel.text = host != null ? host.world_id + "-" + host.house_id : string.Empty;
        }
        if (_houseList != null)
        {
            _houseList.Init(mHouses.Count, OnCreateHouseCell, null);
            _houseList.UpdateView();
        }
    }

    private void OnCreateHouseCell(DlgGridCell cell, int index)
    {
        if (index < 0 || index >= mHouses.Count || mHouses[index] == null)
        {
            return;
        }
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        if (label != null)
        {
            label.text = (mHouses[index].owner_name ?? string.Empty) + " " + mHouses[index].statu;
        }
    }
}
