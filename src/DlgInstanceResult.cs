using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgInstanceResult: the members the code calls on it.
/// </summary>
public class DlgInstanceResult : DlgPanel
{
    public void SetCounterInfo(string timeStr)
    {
        throw new NotImplementedException();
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
