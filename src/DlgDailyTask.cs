using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgDailyTask: the members the code calls on it.
/// </summary>
public class DlgDailyTask : DlgPanel
{
    public void RefreshData(UETaskUIMan.TASK_DATELY_TYPE daily = default)
    {
        throw new NotImplementedException();
    }
}
