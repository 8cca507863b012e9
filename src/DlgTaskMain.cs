using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DlgTaskMain: the members the code calls on it.
/// </summary>
public class DlgTaskMain : DlgPanel
{
    public enum TaskTab
    {
        FightPower = 0,
    }

    public object _gridViewTab;

    public void ClickTab(DlgTaskMain.TaskTab arg0)
    {
        throw new NotImplementedException();
    }
}
