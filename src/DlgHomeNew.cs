using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The entrance of a house: its state and price (the house info reply) and the message its owner
/// left (the announcement reply).
/// </summary>
public class DlgHomeNew : DlgPanel
{
    public UILabel StateLabel;
    public UILabel PriceLabel;
    public UILabel BoardLabel;

    public void OnHouseInfoReceive(UEGSS2CHomeGetHouseInfoRE cmd)
    {
        if (cmd.info == null)
            return;
        if (StateLabel != null)
        {
            StateLabel.text = UEGlobal.GetString("HOME_HOUSE_STATE_" + cmd.info.house_state);
        }
        if (PriceLabel != null)
        {
            PriceLabel.text = cmd.info.price.ToString();
        }
    }

    public void OnQueryMsgReceive(GNET.HomeAnnouncementQuery_Re resp)
    {
        if (BoardLabel != null)
        {
            BoardLabel.text = resp.data != null ? UEDataUtil.UnmarshalString(resp.data) : string.Empty;
        }
    }
}
