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

    public DlgTabView _gridViewTab;

    /// <summary>
    /// Selects the tab (its select callback shows the page).
    /// </summary>
    public void ClickTab(DlgTaskMain.TaskTab tab)
    {
        if (_gridViewTab != null)
        {
            _gridViewTab.SelectCell((int)tab, true);
        }
    }
}
