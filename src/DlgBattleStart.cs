/*
 * Shows a countdown number given from outside; it does no timing itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgBattleStart : DlgPanel
{
    public UILabel _countDown;

    public void SetCutDownTime(int count_down)
    {
        if (_countDown != null)
        {
            _countDown.text = count_down.ToString();
        }
    }
}
