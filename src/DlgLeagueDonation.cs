using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// League donation: the three donation tasks (736, 884, 885) and how often each was done, shown
/// again when one of them completes.
/// </summary>
public class DlgLeagueDonation : DlgPanel
{
    public static readonly uint[] DONATION_TASKS = { 736, 884, 885 };

    public UILabel[] _timesLabels;

    public override void OnShow()
    {
        base.OnShow();
        RefreshTimes();
    }

    public void RefreshTimes()
    {
        UEHostTask tasks = UEGlobal.GetHostTaskMan();
        for (int i = 0; i < DONATION_TASKS.Length; i++)
        {
            int times = tasks != null ? tasks.GetTaskCompleteCount(DONATION_TASKS[i]) : 0;
            if (_timesLabels != null && i < _timesLabels.Length && _timesLabels[i] != null)
            {
                _timesLabels[i].text = times.ToString();
            }
        }
    }
}
