using System;
using System.Collections.Generic;
using UnityEngine;
using GNET;

/// <summary>
/// The home auction house: the home worlds open for sale (a page of them), the time until the
/// next world opens, and the state and price of the house looked at or bid for.
/// </summary>
public class DlgHomeAuctionFilter : DlgPanel
{
    public DlgScrollView _worldList;
    public UILabel _countDownLabel;
    public UILabel _houseLabel;
    public UILabel _priceLabel;

    private List<int> mWorlds = new List<int>();

    public override void OnShow()
    {
        base.OnShow();
        ReFreshPage();
        UEC2SDlv.QueryOpenWorldCountDown();
    }

    public void ReFreshWorldOpenCountDown(HomeWorldOpenCountDown_Re re)
    {
        if (re == null)
        {
            return;
        }
        // seconds until the next world opens, from the server's now and limit
        int countDown = Math.Max(0, re.limit - re.now);
        if (_countDownLabel != null)
        {
            _countDownLabel.text = string.Format("{0:D2}:{1:D2}:{2:D2}", countDown / 3600, countDown / 60 % 60, countDown % 60);
        }
    }

    /// <summary>The open worlds as the homeland manager holds them.</summary>
    public void ReFreshPage()
    {
        UEHomeLandMan man = UEGlobal.GetHomelandMan();
        mWorlds = man != null ? new List<int>(man.GetOpenHomeWorldList()) : new List<int>();
        if (_worldList != null)
        {
            _worldList.Init(mWorlds.Count, OnCreateWorldCell, null);
            _worldList.UpdateView();
        }
    }

    /// <summary>A bid went through: the house bid for shows.</summary>
    public void UpdateHouseInfo(UEGSS2CHomeAcutionRe cmd)
    {
        if (cmd == null || cmd.info == null)
        {
            return;
        }
        SetHouse(cmd.world_id, cmd.info.house_id);
    }

    /// <summary>Every house's data came: the page is drawn again from the manager.</summary>
    public void SetHomeAllHouseData(UEGSS2CHomeGetAllHouseInfoRe cmd)
    {
        ReFreshPage();
    }

    /// <summary>The house looked at: its state and price.</summary>
    public void UpdateHouseInfo(UEGSS2CHomeGetHouseInfoRE cmd)
    {
        if (cmd == null || cmd.info == null)
        {
            return;
        }
        SetHouse(cmd.info.world_id, cmd.info.house_id);
        if (_priceLabel != null)
        {
            _priceLabel.text = cmd.info.price.ToString();
        }
    }

    private void SetHouse(int worldId, int houseId)
    {
        if (_houseLabel != null)
        {
            _houseLabel.text = worldId + "-" + houseId;
        }
    }

    private void OnCreateWorldCell(DlgGridCell cell, int index)
    {
        if (index < 0 || index >= mWorlds.Count)
        {
            return;
        }
        UILabel label = UEMonoTools.GetComponentInChildren<UILabel>(cell.gameObject, true, true);
        if (label != null)
        {
            label.text = mWorlds[index].ToString();
        }
    }
}
