using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A blood arena section won: the seconds left to choose a buff.
/// </summary>
public class DlgVision3V3Win : DlgPanel
{
    public UILabel _timeLabel;

    private float mTimeLeft;

    public void SetInfo(UEGSS2CBloodArenaBuffChoose bloodBuffChoose, uint time)
    {
        mTimeLeft = time;
        ShowTime();
    }

    void ShowTime()
    {
        if (_timeLabel != null)
        {
            _timeLabel.text = Mathf.CeilToInt(Mathf.Max(0, mTimeLeft)).ToString();
        }
    }

    protected override void Tick()
    {
        base.Tick();
        if (mTimeLeft > 0)
        {
            mTimeLeft -= Time.deltaTime;
            ShowTime();
        }
    }
}
