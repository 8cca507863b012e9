using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgStrengthPoint: the members the code calls on it.
/// </summary>
public class DlgStrengthPoint : DlgPanel
{
    public class StrengthData
    {
        public int Num;
        public int NumGet;
        public int type;
    }

    public void RefreshDailyTaskState()
    {
        throw new NotImplementedException();
    }

    public bool Free;

    public void SetVital(object vital, object times_today, object delta, int arg3)
    {
        throw new NotImplementedException();
    }

    public void DisplayMoney()
    {
        throw new NotImplementedException();
    }
}
