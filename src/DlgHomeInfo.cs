using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The home tab of the host's page: the host's house, its maintenance, the board message that
/// visitors read and who may visit. Opening it asks the server for the board, the maintenance and
/// the visit settings; their replies (UEPrtclHomeLand) fill it.
/// </summary>
public class DlgHomeInfo : DlgPanel
{
    // saves the board message typed in _boardInput
    public DlgButton msgBtn;
    public UIInput _boardInput;
    public UILabel _boardLabel;
    public UILabel _houseLabel;
    public UILabel _maintainMoneyLabel;
    public UILabel _maintainTimeLabel;
    // opens the page that changes the maintenance money
    public DlgButton _maintainBtn;
    // who may visit: friends, team mates, guild members, anyone else
    public DlgCheckBox _visitFriend;
    public DlgCheckBox _visitTeam;
    public DlgCheckBox _visitLeague;
    public DlgCheckBox _visitOther;
    // open the visitors' board and the list of houses one may visit
    public DlgButton _boardBtn;
    public DlgButton _visitBtn;

    public override void OnInit()
    {
        base.OnInit();
        if (msgBtn != null)
        {
            msgBtn.SetOnClickCallback(OnMsgBtnClick);
        }
        if (_maintainBtn != null)
        {
            _maintainBtn.SetOnClickCallback(OnMaintainBtnClick);
        }
        if (_boardBtn != null)
        {
            _boardBtn.SetOnClickCallback(OnBoardBtnClick);
        }
        if (_visitBtn != null)
        {
            _visitBtn.SetOnClickCallback(OnVisitBtnClick);
        }
        DlgCheckBox[] boxes = { _visitFriend, _visitTeam, _visitLeague, _visitOther };
        foreach (DlgCheckBox box in boxes)
        {
            if (box != null)
            {
                box.SetOnCheckCallback(OnVisitCheck);
            }
        }
    }

    private void OnMaintainBtnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgHomeMainTenanceDeposit>(false);
    }

    private void OnBoardBtnClick()
    {
        UEGlobal.GetUIMan().OpenDialog<DlgHomeBoard>(false);
    }

    // the houses of the host's home world, or of the first open home world for a host without a house
    private void OnVisitBtnClick()
    {
        UEHomeLandMan man = UEGlobal.GetHomelandMan();
        UEHomeLandMan.HostHouseInfo info = man != null ? man.GetHostHomeInfo() : null;
        List<int> worlds = man != null ? man.GetOpenHomeWorldList() : null;
        int world = info != null ? info.world_id : worlds != null && worlds.Count > 0 ? worlds[0] : 0;
        UEGlobal.GetUIMan().OpenDialog<DlgHomeVisitmain>(false);
        UEC2SDlv.AskNormalHouseList(world, UEGlobal.GetHostPlayerID());
    }

    private void OnVisitCheck(bool isChecked)
    {
        UEC2SDlv.UpdateHomeAccessControl(IsChecked(_visitFriend), IsChecked(_visitTeam), IsChecked(_visitLeague), IsChecked(_visitOther));
    }

    private static bool IsChecked(DlgCheckBox box)
    {
        return box != null && box.IsChecked();
    }

    public override void OnShow()
    {
        base.OnShow();
        UpdateHostHomeInfo();
        long hostId = UEGlobal.GetHostPlayerID();
        UEC2SDlv.QueryHomeBoard(hostId, hostId);
        UEC2SDlv.QueryHomeAccessControl();
        if (UEGlobal.GetHomelandMan() != null && UEGlobal.GetHomelandMan().GetHostHomeInfo() != null)
        {
            UEC2SDlv.RequestMainTainInfo();
        }
    }

    private void OnMsgBtnClick()
    {
        string text = _boardInput != null ? _boardInput.value : string.Empty;
        UEC2SDlv.UpdateHomeBoard(UEGlobal.GetHostPlayerID(), text);
    }

    /// <summary>The board message was saved (resp null: the reply was not the expected one).</summary>
    public void OnUpdateMsgReceive(GNET.HomeAnnouncementUpdate_Re resp)
    {
        if (resp == null)
        {
            UEGlobal.ShowNotify(UEGlobal.GetString("HOME_BOARD_UPDATE_FAIL"), DlgTipMan.MessageType.ERROR);
            return;
        }
        UEGlobal.ShowNotify(UEGlobal.GetString("HOME_BOARD_UPDATE_SUCCESS"), DlgTipMan.MessageType.SPECIAL);
        long hostId = UEGlobal.GetHostPlayerID();
        UEC2SDlv.QueryHomeBoard(hostId, hostId);
    }

    public void OnQueryMsgReceive(GNET.HomeAnnouncementQuery_Re resp)
    {
        if (_boardLabel != null)
        {
            _boardLabel.text = resp.data != null ? UEDataUtil.UnmarshalString(resp.data) : string.Empty;
        }
    }

    public void OnVisitSettingMsgReceive(GNET.HomeAccessUpdate_Re resp)
    {
        if (resp.retcode == (int)GNET.NET_ERROR.ERROR_SUCCESS)
        {
            SetChecked(_visitFriend, resp.is_friend);
            SetChecked(_visitTeam, resp.is_team);
            SetChecked(_visitLeague, resp.is_league);
            SetChecked(_visitOther, resp.is_strange);
            UEGlobal.ShowNotify(UEGlobal.GetString("HOME_ACCESS_UPDATE_SUCCESS"), DlgTipMan.MessageType.SPECIAL);
        }
        else
        {
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg((GNET.NET_ERROR)resp.retcode), DlgTipMan.MessageType.ERROR);
        }
    }

    // the setting as the server holds it (1 allowed), not sent again
    private static void SetChecked(DlgCheckBox box, sbyte allowed)
    {
        if (box != null)
        {
            box.SetChecked(allowed != 0);
        }
    }

    /// <summary>The maintenance: the money paid each time and the time it is paid next.</summary>
    public void OnMainTainInfoUpdate(GNET.HomeMaintainQuery_Re resp)
    {
        if (resp.retcode != (int)GNET.NET_ERROR.ERROR_SUCCESS)
        {
            UEGlobal.ShowNotify(UEGlobal.GetNetErrorMsg((GNET.NET_ERROR)resp.retcode), DlgTipMan.MessageType.ERROR);
            return;
        }
        if (_maintainMoneyLabel != null)
        {
            _maintainMoneyLabel.text = resp.money.ToString();
        }
        if (_maintainTimeLabel != null)
        {
            SyraTix game = UEGlobal.GetGame();
            _maintainTimeLabel.text = resp.time > 0 && game != null
                ? game.GetServDateTime(resp.time).ToString("yyyy-MM-dd HH:mm") : string.Empty;
        }
    }

    /// <summary>The host's house as the manager holds it, or the no-house text.</summary>
    public void UpdateHostHomeInfo()
    {
        if (_houseLabel == null)
            return;
        UEHomeLandMan man = UEGlobal.GetHomelandMan();
        UEHomeLandMan.HostHouseInfo info = man != null ? man.GetHostHomeInfo() : null;
        if (info == null)
        {
            _houseLabel.text = UEGlobal.GetString("HOME_NO_HOUSE");
            return;
        }
        DATA_TYPE dt;
        HOME_CONFIG config = UEGlobal.GetDataMan().GetData(info.tid, ID_SPACE.ID_SPACE_CONFIG, out dt) as HOME_CONFIG;
        _houseLabel.text = config != null && !string.IsNullOrEmpty(config.name) ? config.name : info.house_id.ToString();
    }

    public void OnMainTainChangeMoneyRe(UEGSS2CHomeMainTainChangeMoneyRe cmd)
    {
        if (_maintainMoneyLabel != null)
        {
            _maintainMoneyLabel.text = cmd.money.ToString();
        }
        UEGlobal.ShowNotify(UEGlobal.GetString("HOME_MAINTAIN_SAVE_SUCCESS"), DlgTipMan.MessageType.SPECIAL);
    }
}
