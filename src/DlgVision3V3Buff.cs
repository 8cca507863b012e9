using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The blood arena buffs: the time to choose one, and the bought one marked.
/// </summary>
public class DlgVision3V3Buff : DlgPanel
{
    public UILabel _timeLabel;
    public GameObject _boughtMark;

    public void UpdateBuff(UEGSS2CBloodArenaBuffChoose bloodBuffChoose)
    {
        if (_timeLabel != null && bloodBuffChoose != null)
        {
            _timeLabel.text = bloodBuffChoose.time_out.ToString();
        }
        if (_boughtMark != null)
        {
            _boughtMark.SetActive(false);
        }
    }

    public void BuffBuyRe(UEGSS2CBloodBuffBuy bloodBuff)
    {
        if (_boughtMark != null)
        {
            _boughtMark.SetActive(true);
        }
    }
}
