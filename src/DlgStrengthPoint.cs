using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The vitality (strength point) dialog: the host's vitality and how often it was bought today,
/// the money shown beside it; the server's vitality and money commands refresh it. Free is set
/// when it is opened to take the free vitality of a feeder task.
/// </summary>
public class DlgStrengthPoint : DlgPanel
{
    public class StrengthData
    {
        public int Num;
        public int NumGet;
        public int type;
    }

    public UILabel _vitalLabel;
    public UILabel _timesLabel;
    public UILabel _moneyLabel;

    public bool Free;

    public override void OnShow()
    {
        base.OnShow();
        RefreshDailyTaskState();
    }

    /// <summary>
    /// The daily tasks changed (a free vitality task may be done): the figures are read again.
    /// </summary>
    public void RefreshDailyTaskState()
    {
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        if (_vitalLabel != null && treasure != null)
        {
            _vitalLabel.text = treasure.GetVitalStr(false);
        }
        if (_timesLabel != null && treasure != null)
        {
            _timesLabel.text = treasure.VitalBuyTimes.ToString();
        }
        DisplayMoney();
    }

    /// <summary>
    /// The server set the host's vitality (vital), its buys today and the change (delta) for a
    /// reason; a gain is told.
    /// </summary>
    public void SetVital(object vital, object times_today, object delta, int reason)
    {
        if (_vitalLabel != null)
        {
            UEHostTreasure treasure = UEGlobal.GetHostTreasure();
            _vitalLabel.text = treasure != null ? treasure.GetVitalStr(false) : Convert.ToString(vital);
        }
        if (_timesLabel != null)
        {
            _timesLabel.text = Convert.ToString(times_today);
        }
        int gain = Convert.ToInt32(delta);
        if (gain > 0)
        {
            UEGlobal.ShowNotify("+" + gain, DlgTipMan.MessageType.SUCCES);
        }
        DisplayMoney();
    }

    public void DisplayMoney()
    {
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        if (_moneyLabel != null && treasure != null)
        {
            _moneyLabel.text = treasure.GetMoneyStr();
        }
    }
}
