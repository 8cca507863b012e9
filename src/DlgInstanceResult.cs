using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgInstanceResult: the members the code calls on it.
/// </summary>
public class DlgInstanceResult : DlgPanel
{
    public UILabel _counterLabel;

    public void SetCounterInfo(string timeStr)
    {
        if (_counterLabel != null)
        {
            _counterLabel.text = timeStr;
        }
    }

    public void SetInfo(UEGSS2CInstanceGrade gradeCmd)
    {
        throw new NotImplementedException();
    }

    public static void LeaveBtnOnClick()
    {
        throw new NotImplementedException();
    }
}
