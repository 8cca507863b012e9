/*
 * Counts a section's start down from the seconds UpdataInfo gives, showing whole seconds each Tick
 * and closing the dialog at zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start of a blood arena section: the seconds counted down before the fight.
/// </summary>
public class DlgVision3V3Start : DlgPanel
{
    public UILabel _countDownLabel;

    private float mCountDown;

    void ShowCountDown()
    {
        if (_countDownLabel != null)
        {
            // Rounds up and floors at zero, so 2.3 seconds left shows "3".
            _countDownLabel.text = Mathf.CeilToInt(Mathf.Max(0, mCountDown)).ToString();
        }
    }

    protected override void Tick()
    {
        base.Tick();
        // An idle count skips Tick, so Close runs once, on the tick that crosses zero.
        if (mCountDown <= 0)
        {
            return;
        }
        mCountDown -= Time.deltaTime;
        ShowCountDown();
        if (mCountDown <= 0)
        {
            Close();
        }
    }

    public void UpdataInfo(UEGSS2CBloodArenaStart bloodArenaStart, int count_down)
    {
        mCountDown = count_down;
        ShowCountDown();
    }
}
