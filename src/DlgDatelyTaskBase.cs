using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgDatelyTaskBase: the members the code calls on it.
/// </summary>
public class DlgDatelyTaskBase : DlgPanel
{
    public void RefreshData(UETaskUIMan.TASK_DATELY_TYPE weekly)
    {
        throw new NotImplementedException();
    }
}
